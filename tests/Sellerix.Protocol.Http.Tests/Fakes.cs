/*
 * Test doubles for one route: request, response and changed DTO, unrelated types that trigger cast
 * failures, a peer with fixed accepted values, a no-op session, a configuration, client and server
 * operations, two events, a server operation whose result fails, and a logger that records lines.
 * Config's app id and version are the values Peer accepts, and ServerTests builds its valid header
 * set from the same values. ListProvider is handed to InternalLog.Init so tests can read back what
 * was logged.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Events;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.Operations;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Tests
{
	/// <summary>
	/// The library's caller: one route's request, response, session, configuration and client operation.
	/// </summary>
	public enum TestCode : byte
	{
		/// <summary>
		/// Value 7 shows up as the "[7]" prefix, and its enum name "Login" as the quoted name, in
		/// the log lines ServerTests expects.
		/// </summary>
		Login = 7
	}

	public enum TestError : byte
	{
		None
	}

	public class LoginRequest : BaseHttpRequest
	{
		public string User { get; set; }
	}

	public class LoginResponse : BaseHttpResponse
	{
		public string Greeting { get; set; }
	}

	public class ChangedDTO : IBaseDTO
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// Shares only the base class with LoginResponse, so passing it where a LoginResponse is
	/// expected gives InvalidCastException.
	/// </summary>
	public class OtherResponse : BaseHttpResponse
	{
	}

	public class OtherDTO : IBaseDTO
	{
	}

	/// <summary>
	/// Accepts X "x1", app id "app" and version "1.2.3"; each UpdateHeaderX gives the next X.
	/// </summary>
	public class Peer : IServerPeer
	{
		/// <summary>
		/// Starts at 0, so the first UpdateHeaderX on a new Peer gives "x1" and the next gives
		/// "x2".
		/// </summary>
		private int _x;

		/// <summary>
		/// Settable so a test can put its own peer id into the logged request line.
		/// </summary>
		public string Id { get; set; } = "peer";
		public bool IsValidHeaderX(string value) => value == "x1";
		public bool IsValidAppId(string value) => value == "app";
		public bool IsValidVersion(string value) => value == "1.2.3";
		public string UpdateHeaderX() => "x" + ++_x;
	}

	public class Session : ISessionPersistence
	{
		/// <summary>
		/// Adds nothing; tests call the operations directly and need no header values from a
		/// session.
		/// </summary>
		public void GetRequestRequiredHeaderValues(HashSet<string> requestRequiredHeader,
			Dictionary<string, string> headerValues)
		{
		}
	}

	public class Config : IConfigurationsPersistence
	{
		public string AppId => "app";
		public string AppVersion => "1.2.3";
		/// <summary>
		/// "secret" is the same key SigningTests passes to the direct signing calls.
		/// </summary>
		public string AppKey => "secret";
		public string ContentEncoding => "gzip";
		public string ContentType => "application/json";
		public string Environment => "staging";

		public string GetServerUrl(string environment)
		{
			return "https://" + environment + ".localhost/";
		}
	}

	public class ClientLogin : BaseHttpOperation<LoginRequest, LoginResponse, TestCode, TestError, Session>
	{
		public override HttpMethodType HttpMethod => HttpMethodType.Post;
		protected override string ControllerName => "Users";
		protected override string RouteName => "Login";
		public override bool IsConcurred => false;
		public override bool IsAsync => true;
		/// <summary>
		/// Shorter than ServerLogin's list; ClientTests checks this exact order.
		/// </summary>
		protected override IEnumerable<string> RequiredRequestHeadersEnumerable => new[] { "X", "X-APP-V" };
		protected override IEnumerable<string> RequiredResponseHeadersEnumerable => new[] { "X" };

		/// <summary>
		/// The response hooks store their arguments here so tests can check that the same objects
		/// arrived.
		/// </summary>
		public LoginResponse Response;
		public Session Session;
		public Dictionary<string, string> Headers;

		protected override void OnResponseInner(LoginResponse response, Session sessionPersistence)
		{
			Response = response;
			Session = sessionPersistence;
		}

		public override void OnResponseHeadersInner(Dictionary<string, string> headers, Session sessionPersistence)
		{
			Headers = headers;
		}
	}

	public class LoginEvent : BaseHttpEvent<LoginResponse, TestCode, ChangedDTO>
	{
		/// <summary>
		/// 9 is not a TestCode member; the event logs it as "[9]".
		/// </summary>
		public override byte Code => 9;
	}

	/// <summary>
	/// The two-type form, with no changed DTO and no Code; tests use it only to read
	/// TrackMissedEvent.
	/// </summary>
	public class PlainEvent : BaseHttpEvent<LoginResponse, TestCode>
	{
	}

	/// <summary>
	/// The server side of the route: greets the user and reports the name as changed.
	/// </summary>
	public class ServerLogin : BaseHttpOperation<LoginRequest, LoginResponse, TestCode, TestError, Session, ChangedDTO>
	{
		/// <summary>
		/// Public and mutable so a test can declare no response headers;
		/// RequiredResponseHeadersEnumerable reads this field on every access.
		/// </summary>
		public string[] ResponseHeaders = { "X" };

		public override byte Code => (byte) TestCode.Login;
		public override HttpMethodType HttpMethod => HttpMethodType.Post;
		protected override string ControllerName => "Users";
		protected override string RouteName => "Login";
		public override bool IsConcurred => false;
		public override bool IsAsync => true;

		/// <summary>
		/// Four names, so ServerTests' ValidHeaders must supply all of them, including
		/// Accept-Language, which no Peer method checks.
		/// </summary>
		protected override IEnumerable<string> RequiredRequestHeadersEnumerable =>
			new[] { "X", "X-APP-ID", "X-APP-V", "Accept-Language" };

		protected override IEnumerable<string> RequiredResponseHeadersEnumerable => ResponseHeaders;

		protected override LoginResponse OnOperationRequestInner(LoginRequest request, IPeer peer,
			out ChangedDTO changePropertiesDTO)
		{
			changePropertiesDTO = new ChangedDTO { Name = request.User };
			return new LoginResponse { Greeting = "Hello, " + request.User };
		}
	}

	/// <summary>
	/// Answers with return code 2.
	/// </summary>
	public class FailingLogin : ServerLogin
	{
		/// <summary>
		/// Replaces the response factory so the handler still runs but the result carries return
		/// code 2; ServerTests then expects no X header.
		/// </summary>
		protected override IOperationResponse ResponseInstance()
		{
			return new CustomHttpOperationResponse { ReturnCode = 2 };
		}
	}

	/// <summary>
	/// Keeps every formatted log line.
	/// </summary>
	public class ListProvider : ILoggerProvider, ILogger
	{
		public readonly List<string> Lines = new List<string>();

		public ILogger CreateLogger(string categoryName) => this;
		public IDisposable BeginScope<TState>(TState state) => null;
		public bool IsEnabled(LogLevel logLevel) => true;
		public void Dispose() { }

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
			Func<TState, Exception, string> formatter)
		{
			// List<T> is not thread-safe, and handlers can log from pool threads through Task.Run,
			// so each Add is locked.
			lock (Lines)
			{
				Lines.Add(logLevel + ": " + formatter(state, exception));
			}
		}
	}
}
