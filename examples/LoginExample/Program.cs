/*
 * Runs both ends of a login in one process, with no network. It builds and signs the client's
 * request, has the server check the headers and handle the body, feeds the result back to the
 * client operation, raises the follow-up event and prints each step. Session and Peer carry the X
 * header between the two sides: the session is seeded with the peer's current X, and the X from
 * the response is written back into it. The exit code is 2 for a missing user, 1 when the header
 * check fails and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Sellerix.Extensions;
using Sellerix.Protocol.Http.Helpers;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.Operations;
using Sellerix.Protocol.Http.Security;

namespace Sellerix.Protocol.Http.Example
{
	/// <summary>
	/// Runs one login: the client signs and sends it, the server checks and handles it, the client
	/// keeps the response and the server raises an event.
	/// Usage: LoginExample &lt;user&gt; [app-version]
	/// </summary>
	public static class Program
	{
		public static async Task<int> Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.WriteLine("usage: LoginExample <user> [app-version]");
				return 2;
			}

			InternalLog.Init(new ConsoleProvider());
			// Without a second argument the version is "1.0", which equals Peer.ServerVersion; any
			// other value makes the header check fail.
			var config = new Config(args.Length > 1 ? args[1] : "1.0");
			var peer = new Peer();
			var session = new Session();
			// The seeded value is "x0", the only X that Peer.IsValidHeaderX accepts before any
			// update.
			session.Values[Constants.HeaderX] = peer.CurrentX;
			session.Values[Constants.HeaderX_APP_ID] = config.AppId;
			session.Values[Constants.HeaderX_APP_V] = config.AppVersion;

			// Client: URL, required headers, body and signature.
			IBaseHttpOperation<Session> client = new ClientLogin();
			var url = config.GetCurrentServerUrl() + client.GetCanonicalUrl;
			var headers = new Dictionary<string, string>();
			// Looks up each required header name in session.Values, so all three names must have
			// been seeded above.
			session.GetRequestRequiredHeaderValues(new HashSet<string>(client.RequiredRequestHeaders), headers);
			var request = new RequestData(Serializer.Serialize(new LoginRequest { User = args[0] }), url, headers);

			var date = DateTime.UtcNow;
			// The canonical block is name:value lines, each ending in a newline; host is written
			// as localhost to match the configured server.
			var canonicalHeaders = Constants.HeaderContentType + ":" + config.ContentType + "\n" +
				Constants.HeaderHost + ":localhost\n" + Constants.HeaderDate + ":" + PVA4.RequestDate(date) + "\n";
			// The Date header carries the same formatted time as the canonical block, so the sent
			// date and the signed date agree.
			request.Headers[Constants.HeaderDate] = PVA4.RequestDate(date);
			// Signs the path with a leading slash, the time, the canonical headers and the hex
			// hash of the exact body bytes; changing the body after this line would break the
			// match with the hash.
			request.Headers[Constants.HeaderAuth] = client.GenerateAuthorizationHeader("/" + client.GetCanonicalUrl,
				date, canonicalHeaders, PVA4.Hash(request.DataBytes).Hex(), config);
			Console.WriteLine("URL: " + request.Url);
			Console.WriteLine("Authorization: " + request.Headers[Constants.HeaderAuth]);

			// Server: header check, then the operation.
			var server = new ServerLogin();
			// Checks the sent headers against what the peer accepts; on failure the operation is
			// never run.
			var valid = server.IsValidHeaders(request.Headers, peer);
			Console.WriteLine("header check: " + (valid ? "passed" : "failed"));
			if (!valid)
			{
				Console.WriteLine("app version " + config.AppVersion + " is not the server's " + peer.ServerVersion +
					"; stopping");
				return 1;
			}

			// The server operation takes the body as base64 text, so the bytes are encoded here.
			var response = await server.OnOperationRequestAsync(Convert.ToBase64String(request.DataBytes), peer);
			Console.WriteLine("return code: " + response.ReturnCode);
			Console.WriteLine("X header: " + response.Headers[Constants.HeaderX]);
			Console.WriteLine("response: " + Encoding.UTF8.GetString(response.GetResponse()));
			Console.WriteLine("changed: " + Encoding.UTF8.GetString(response.GetChanged()));

			// Client: keeps the headers and the response.
			var loginResponse = Serializer.Deserialize<LoginResponse>(response.GetResponse());
			// Writes the response's X into session.Values, replacing the seeded "x0".
			client.OnResponseHeadersInner(response.Headers, session);
			client.OnResponseInner(loginResponse, session);
			// The cast is needed to reach Greeting, which the interface type does not expose.
			Console.WriteLine("client kept: X=" + session.Values[Constants.HeaderX] + ", greeting='" +
				((ClientLogin) client).Greeting + "'");

			// Server: the event that follows the login.
			var eventData = new LoggedInEvent().ProcessResponse(loginResponse,
				Serializer.Deserialize<LastLogin>(response.GetChanged()));
			// The event's code is LoggedIn, 2, and its payload is built from the login response
			// and the LastLogin read back from the changed bytes.
			Console.WriteLine("event " + eventData.Code + ": response " + Encoding.UTF8.GetString(eventData.GetResponse()) +
				", changed " + Encoding.UTF8.GetString(eventData.GetChanged()));
			return 0;
		}
	}
}
