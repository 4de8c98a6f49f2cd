/*
 * Checks the client operation from Fakes. The two response hooks must reach the overrides with the
 * same objects, the route and header lists must be as declared, a response of another type must be
 * refused, and the configured server URL must resolve.
 */
using System;
using System.Collections.Generic;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.Operations;
using Xunit;

namespace Sellerix.Protocol.Http.Tests
{
	public class ClientTests
	{
		[Fact]
		public void HandlesResponse()
		{
			var login = new ClientLogin();
			IBaseHttpOperation<Session> operation = login;
			var response = new LoginResponse { Greeting = "Hello, ann" };
			var session = new Session();
			var headers = new Dictionary<string, string> { { "X", "x1" } };

			operation.OnResponseHeadersInner(headers, session);
			operation.OnResponseInner(response, session);

			Assert.Same(headers, login.Headers);
			Assert.Same(response, login.Response);
			Assert.Same(session, login.Session);
			// The canonical URL joins ControllerName and RouteName with a slash; the header list
			// comparison is order-sensitive.
			Assert.Equal("Users/Login", operation.GetCanonicalUrl);
			Assert.Equal(new[] { "X", "X-APP-V" }, operation.RequiredRequestHeaders);
			Assert.Equal(new[] { "X" }, operation.RequiredResponseHeaders);
		}

		[Fact]
		public void RefusesAnotherResponseType()
		{
			IBaseHttpOperation<Session> operation = new ClientLogin();
			// OtherResponse is not a LoginResponse, so the hook is expected to fail the cast.
			Assert.Throws<InvalidCastException>(() => operation.OnResponseInner(new OtherResponse(), new Session()));
		}

		[Fact]
		public void ResolvesServerUrl()
		{
			// Config's Environment is "staging", and GetServerUrl builds this value from it.
			Assert.Equal("https://staging.localhost/", new Config().GetCurrentServerUrl());
		}
	}
}
