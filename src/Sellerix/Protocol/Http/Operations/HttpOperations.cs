/*
 * Abstract specialization of NetworkActions for IBaseHttpOperation; the obsolete parameterless
 * constructor skips the logger the other constructor passes on.
 */
using System;
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.BaseNetwork;
using Sellerix.Protocol.Http;

namespace Sellerix.Protocol.Http.Operations
{
	public abstract class HttpOperations : NetworkActions<IBaseHttpOperation>
	{
		[Obsolete("Please use ctor with 'logger' parameter")]
		protected HttpOperations()
		{
		}

		protected HttpOperations(ILogger<HttpOperations> logger) : base(logger)
		{
		}
	}
}
