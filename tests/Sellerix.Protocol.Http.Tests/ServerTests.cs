/*
 * Exercises ServerLogin from Fakes. It covers the header check for a valid set and for each kind
 * of bad header, and handling raw and base64 bodies both synchronously and asynchronously. It also
 * covers when response headers are left out, the exceptions for bad base64 and for a cancelled
 * token, and the log lines sent to a provider. AssertHandled holds the expected result: code 7,
 * return code 0, the greeting, the changed name and exactly one X header.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Sellerix.Protocol.Http.RequestAndResponse;
using Xunit;

// The tests share InternalLog.Log.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sellerix.Protocol.Http.Tests
{
	public class ServerTests
	{
		/// <summary>
		/// The 14 UTF-8 bytes of a one-field JSON request; the logged length=14 below is this
		/// count.
		/// </summary>
		private static readonly byte[] RequestBytes = Encoding.UTF8.GetBytes("{\"User\":\"ann\"}");

		/// <summary>
		/// Built fresh on each call, because tests remove and add entries.
		/// </summary>
		private static Dictionary<string, string> ValidHeaders() => new Dictionary<string, string>
		{
			{ "X", "x1" }, { "X-APP-ID", "app" }, { "X-APP-V", "1.2.3" }, { "Accept-Language", "en" }
		};

		private static void AssertHandled(CustomHttpOperationResponse response, string x)
		{
			Assert.Equal((byte) TestCode.Login, response.OperationCode);
			Assert.Equal(0, response.ReturnCode);
			Assert.Equal("Hello, ann", Serializer.Deserialize<LoginResponse>(response.GetResponse()).Greeting);
			Assert.Equal("ann", Serializer.Deserialize<ChangedDTO>(response.GetChanged()).Name);
			// Only X is expected, as RequiredResponseHeadersEnumerable declares; x is the value
			// the peer's counter has reached.
			Assert.Equal(new Dictionary<string, string> { { "X", x } }, response.Headers);
		}

		[Fact]
		public void ChecksRequiredHeaders()
		{
			Assert.True(new ServerLogin().IsValidHeaders(ValidHeaders(), new Peer()));
		}

		/// <summary>
		/// A null value removes the header, an empty string keeps the name with no value, and the
		/// other values are ones Peer refuses.
		/// </summary>
		[Theory]
		[InlineData("X-APP-ID", null)]
		[InlineData("Accept-Language", "")]
		[InlineData("X", "x2")]
		[InlineData("X-APP-ID", "other")]
		[InlineData("X-APP-V", "9.9")]
		public void RefusesMissingEmptyOrPeerRefusedHeader(string name, string value)
		{
			var headers = ValidHeaders();
			headers.Remove(name);
			if (value != null)
				headers.Add(name, value);

			Assert.False(new ServerLogin().IsValidHeaders(headers, new Peer()));
		}

		[Fact]
		public void HandlesRequest()
		{
			// A fresh Peer, so the first X handed out is "x1".
			AssertHandled(new ServerLogin().OnOperationRequest(RequestBytes, new Peer()), "x1");
		}

		[Fact]
		public async Task HandlesRequestAsync()
		{
			var base64 = Convert.ToBase64String(RequestBytes);
			var operation = new ServerLogin();
			var peer = new Peer();

			// All three calls share one peer, so the expected X climbs by one per call; the last
			// call passes a request object instead of base64.
			AssertHandled(await operation.OnOperationRequestAsync(base64, peer), "x1");
			AssertHandled(await operation.OnOperationRequestAsync(base64, peer, CancellationToken.None), "x2");
			AssertHandled(await operation.OnOperationAsyncRequest(new LoginRequest { User = "ann" }, peer), "x3");
		}

		[Fact]
		public async Task ResponseHeadersOnlyOnSuccessAndWhenDeclared()
		{
			// A nonzero return code is expected to leave Headers null.
			var failed = new FailingLogin().OnOperationRequest(RequestBytes, new Peer());
			Assert.Equal(2, failed.ReturnCode);
			Assert.Null(failed.Headers);

			// With no declared response headers, Headers stays null even on success.
			var noHeaders = new ServerLogin { ResponseHeaders = new string[0] };
			Assert.Null((await noHeaders.OnOperationAsyncRequest(new LoginRequest { User = "ann" }, new Peer())).Headers);
		}

		[Fact]
		public async Task RefusesBadBase64AndCancelledToken()
		{
			var operation = new ServerLogin();
			// Invalid base64 surfaces as a FormatException from the awaited task.
			await Assert.ThrowsAsync<FormatException>(() => operation.OnOperationRequestAsync("not base64!", new Peer()));
			// With an already-cancelled token, Task.Run returns a cancelled task without running
			// the work; ThrowsAnyAsync also accepts the derived TaskCanceledException.
			await Assert.ThrowsAnyAsync<OperationCanceledException>(() => operation.OnOperationRequestAsync(
				Convert.ToBase64String(RequestBytes), new Peer(), new CancellationToken(true)));
		}

		[Fact]
		public void SendsLogLinesToProvider()
		{
			// Runs the same calls once with no logger, where they must not throw, then again with
			// a provider that collects the lines.
			InternalLog.Log = null;
			var operation = new ServerLogin();
			operation.IsValidHeaders(new Dictionary<string, string>(), new Peer());
			operation.OnOperationRequest(RequestBytes, new Peer { Id = "log-peer" });

			var provider = new ListProvider();
			InternalLog.Init(provider);
			var headers = ValidHeaders();
			// Dropping X-APP-V produces the warning asserted below.
			headers.Remove("X-APP-V");
			operation.IsValidHeaders(headers, new Peer());
			operation.OnOperationRequest(RequestBytes, new Peer { Id = "log-peer" });

			Assert.Contains("Warning: [7] 'Login' Header 'X-APP-V' required", provider.Lines);
			// The peer id comes from the Peer passed in, and length=14 is the size of
			// RequestBytes.
			Assert.Contains("Information: [7] 'Login' Request: peer=log-peer, base64='" +
				Convert.ToBase64String(RequestBytes) + "', length=14", provider.Lines);
		}
	}
}
