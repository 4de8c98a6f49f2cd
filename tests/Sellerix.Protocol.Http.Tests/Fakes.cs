using System.Collections.Generic;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.Operations;
using Sellerix.Protocol.Http.RequestAndResponse;

namespace Sellerix.Protocol.Http.Tests
{
	/// <summary>
	/// The library's caller: one route's request, response, session, configuration and client operation.
	/// </summary>
	public enum TestCode : byte
	{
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

	public class Session : ISessionPersistence
	{
		public void GetRequestRequiredHeaderValues(HashSet<string> requestRequiredHeader,
			Dictionary<string, string> headerValues)
		{
		}
	}

	public class Config : IConfigurationsPersistence
	{
		public string AppId => "app";
		public string AppVersion => "1.2.3";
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
		protected override IEnumerable<string> RequiredRequestHeadersEnumerable => new[] { "X", "X-APP-V" };
		protected override IEnumerable<string> RequiredResponseHeadersEnumerable => new[] { "X" };
	}
}
