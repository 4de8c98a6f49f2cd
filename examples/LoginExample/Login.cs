/*
 * Declares both sides of one route, Users/Login: the request and response bodies, a DTO of changed
 * properties, a configuration, a session that stores header values, a server-side peer, the client
 * and server operations, a login event and a console logger. The server operation turns a
 * LoginRequest into a greeting and a LastLogin. The client operation keeps the greeting and copies
 * the X header from the response into Session.Values, which is where the next request's required
 * header values are read from. Program wires these together in order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Events;
using Sellerix.Protocol.Http.Helpers;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.Operations;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Example
{
	/// <summary>
	/// The caller's side of one route, Users/Login, and the server's.
	/// </summary>
	public enum Code : byte
	{
		/// <summary>
		/// Login is the server operation's code and LoggedIn is the event's; each is cast to byte
		/// for its Code property.
		/// </summary>
		Login = 1,
		LoggedIn = 2
	}

	public class LoginRequest : BaseHttpRequest
	{
		public string User { get; set; }
	}

	public class LoginResponse : BaseHttpResponse
	{
		public string Greeting { get; set; }
	}

	public class LastLogin : IBaseDTO
	{
		public string User { get; set; }
	}

	public class Config : IConfigurationsPersistence
	{
		public Config(string appVersion)
		{
			AppVersion = appVersion;
		}

		/// <summary>
		/// Equals what Peer.IsValidAppId accepts, so the app id header passes the server check.
		/// </summary>
		public string AppId => "example";
		/// <summary>
		/// Comes from the command line, and passes the check only when it equals
		/// Peer.ServerVersion.
		/// </summary>
		public string AppVersion { get; }
		public string AppKey => "example-key";
		public string ContentEncoding => Constants.ContentEncodingGzip;
		public string ContentType => Constants.ContentType;
		public string Environment => "local";

		public string GetServerUrl(string environment)
		{
			return "http://" + environment + "host:5000/";
		}
	}

	/// <summary>
	/// Keeps the header values the client sends, and the X that each response brings.
	/// </summary>
	public class Session : ISessionPersistence
	{
		/// <summary>
		/// Maps a header name to its value; Program seeds X, app id and app version here before the
		/// first request.
		/// </summary>
		public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

		public void GetRequestRequiredHeaderValues(HashSet<string> requestRequiredHeader,
			Dictionary<string, string> headerValues)
		{
			foreach (var name in requestRequiredHeader)
			{
				// Each required name must already be in Values, because the dictionary indexer
				// throws KeyNotFoundException for a missing key.
				headerValues[name] = Values[name];
			}
		}
	}

	/// <summary>
	/// The server's view of the client: one app, one version and the X it last handed out.
	/// </summary>
	public class Peer : IServerPeer
	{
		/// <summary>
		/// Counter behind the X values; it starts at 0, so CurrentX is "x0" until the first
		/// UpdateHeaderX.
		/// </summary>
		private int _x;

		public string Id => "client-1";
		public readonly string ServerVersion = "1.0";
		public string CurrentX => "x" + _x;

		/// <summary>
		/// Only the latest X handed out is valid, so a client must send back the X from the last
		/// response.
		/// </summary>
		public bool IsValidHeaderX(string value) => value == CurrentX;
		public bool IsValidAppId(string value) => value == "example";
		public bool IsValidVersion(string value) => value == ServerVersion;
		/// <summary>
		/// Increments before building the string, so from 0 the first call returns "x1", which
		/// CurrentX then also reports.
		/// </summary>
		public string UpdateHeaderX() => "x" + ++_x;
	}

	/// <summary>
	/// Declares the same route and headers as ServerLogin, and keeps what the server sends back.
	/// </summary>
	public class ClientLogin : BaseHttpOperation<LoginRequest, LoginResponse, Code, HttpErrorCode, Session>
	{
		public override HttpMethodType HttpMethod => HttpMethodType.Post;
		protected override string ControllerName => "Users";
		protected override string RouteName => "Login";
		public override bool IsConcurred => false;
		public override bool IsAsync => true;
		protected override IEnumerable<string> RequiredRequestHeadersEnumerable =>
			new[] { Constants.HeaderX, Constants.HeaderX_APP_ID, Constants.HeaderX_APP_V };
		protected override IEnumerable<string> RequiredResponseHeadersEnumerable => new[] { Constants.HeaderX };

		public string Greeting;

		protected override void OnResponseInner(LoginResponse response, Session sessionPersistence)
		{
			Greeting = response.Greeting;
		}

		public override void OnResponseHeadersInner(Dictionary<string, string> headers, Session sessionPersistence)
		{
			// Stores the returned X so that the next GetRequestRequiredHeaderValues sends it; if
			// the response lacks X, the indexer throws.
			sessionPersistence.Values[Constants.HeaderX] = headers[Constants.HeaderX];
		}
	}

	public class ServerLogin : BaseHttpOperation<LoginRequest, LoginResponse, Code, HttpErrorCode, Session, LastLogin>
	{
		/// <summary>
		/// The enum is qualified as Example.Code because, inside this class, the name Code refers
		/// to this property.
		/// </summary>
		public override byte Code => (byte) Example.Code.Login;
		public override HttpMethodType HttpMethod => HttpMethodType.Post;
		protected override string ControllerName => "Users";
		protected override string RouteName => "Login";
		public override bool IsConcurred => false;
		public override bool IsAsync => true;
		protected override IEnumerable<string> RequiredRequestHeadersEnumerable =>
			new[] { Constants.HeaderX, Constants.HeaderX_APP_ID, Constants.HeaderX_APP_V };
		protected override IEnumerable<string> RequiredResponseHeadersEnumerable => new[] { Constants.HeaderX };

		protected override LoginResponse OnOperationRequestInner(LoginRequest request, IPeer peer,
			out LastLogin changePropertiesDTO)
		{
			// Records who logged in; the caller gets it back as the response's changed bytes.
			changePropertiesDTO = new LastLogin { User = request.User };
			return new LoginResponse { Greeting = "Hello, " + request.User + "!" };
		}
	}

	public class LoggedInEvent : BaseHttpEvent<LoginResponse, Code, LastLogin>
	{
		public override byte Code => (byte) Example.Code.LoggedIn;
	}

	/// <summary>
	/// Writes the library's log lines to the console.
	/// </summary>
	public class ConsoleProvider : ILoggerProvider, ILogger
	{
		/// <summary>
		/// One instance serves every category and every level is enabled, so every line the library
		/// logs reaches the console.
		/// </summary>
		public ILogger CreateLogger(string categoryName) => this;
		public IDisposable BeginScope<TState>(TState state) => null;
		public bool IsEnabled(LogLevel logLevel) => true;
		public void Dispose() { }

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
			Func<TState, Exception, string> formatter)
		{
			Console.WriteLine("  log " + logLevel + ": " + formatter(state, exception));
		}
	}
}
