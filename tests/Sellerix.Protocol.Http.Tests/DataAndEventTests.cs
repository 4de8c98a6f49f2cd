/*
 * Checks the response and event containers: packing response and changed bytes into Parameters, a
 * JSON round trip through Serializer, and an event that serializes its data and logs it under its
 * code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Protocol.Http.Helpers;
using Xunit;

namespace Sellerix.Protocol.Http.Tests
{
	public class DataAndEventTests
	{
		[Fact]
		public void PacksAndReadsOperationData()
		{
			var operation = new CustomHttpOperationResponse(3);
			// A new response has no response bytes yet.
			Assert.Null(operation.GetResponse());

			operation.SetResponse(new byte[] { 1, 2 });
			operation.SetChanged(new byte[] { 3 });
			// A null SetChanged is expected to leave the earlier changed bytes in place rather
			// than clear them.
			operation.SetChanged(null);

			Assert.Equal(new byte[] { 1, 2 }, operation.GetResponse());
			Assert.Equal(new byte[] { 3 }, operation.GetChanged());
			// The response bytes are expected under Constants.ResponseParamKey in Parameters,
			// stored as a list of bytes.
			Assert.Equal(new List<byte> { 1, 2 }, operation.Parameters[Constants.ResponseParamKey]);
			// A second SetResponse is expected to throw instead of overwriting the first.
			Assert.Throws<ArgumentException>(() => operation.SetResponse(new byte[] { 4 }));
		}

		[Fact]
		public void OperationResponseGoesThroughSerializer()
		{
			var response = new CustomHttpOperationResponse(3, 1,
				new Dictionary<byte, List<byte>> { { 1, new List<byte> { 5, 6 } } }) { DebugMessage = "debug" };

			// The round trip through Serializer requires the parameters dictionary, the return
			// code and DebugMessage to survive JSON.
			var read = Serializer.Deserialize<CustomHttpOperationResponse>(Serializer.Serialize(response));

			Assert.Equal(3, read.OperationCode);
			Assert.Equal(1, read.ReturnCode);
			Assert.Equal(new byte[] { 5, 6 }, read.GetResponse());
			Assert.Equal("debug", read.DebugMessage);
			// JSON that carries only OperationCode is expected to fail deserialization.
			Assert.Throws<JsonSerializationException>(() =>
				Serializer.Deserialize<CustomHttpOperationResponse>(Encoding.UTF8.GetBytes("{\"OperationCode\":3}")));
		}

		[Fact]
		public void RaisesEvent()
		{
			var provider = new ListProvider();
			// Init replaces the shared logger that BaseEvent writes through, so the lines below
			// land in provider.Lines.
			InternalLog.Init(provider);
			var loginEvent = new LoginEvent();

			var data = loginEvent.ProcessResponse(new LoginResponse { Greeting = "Hi" }, new ChangedDTO { Name = "ann" });

			Assert.Equal(9, data.Code);
			Assert.Equal("Hi", Serializer.Deserialize<LoginResponse>(data.GetResponse()).Greeting);
			Assert.Equal("ann", Serializer.Deserialize<ChangedDTO>(data.GetChanged()).Name);
			// LoginEvent's code 9 is the prefix of both lines BaseEvent writes.
			Assert.Contains(provider.Lines, line => line.StartsWith("Information: [9] Event: "));
			Assert.Contains(provider.Lines, line => line.StartsWith("Information: [9] Changed: "));
			// Both event forms, with and without a changed DTO, are expected to track missed
			// events.
			Assert.True(loginEvent.TrackMissedEvent);
			Assert.True(new PlainEvent().TrackMissedEvent);
		}

		[Fact]
		public void EventRefusesOtherTypes()
		{
			// Types other than the event's own response and DTO are expected to fail the cast.
			Assert.Throws<InvalidCastException>(() =>
				new LoginEvent().ProcessResponse(new OtherResponse(), new OtherDTO()));
		}
	}
}
