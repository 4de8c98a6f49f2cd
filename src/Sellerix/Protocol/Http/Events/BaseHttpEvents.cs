/*
 * Abstract specialization of NetworkActions for IBaseHttpEvent; the obsolete parameterless
 * constructor skips the logger the other constructor passes on.
 */
using System;
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.BaseNetwork;
using Sellerix.Protocol.Http;

namespace Sellerix.Protocol.Http.Events
{
	public abstract class BaseHttpEvents: NetworkActions<IBaseHttpEvent>
	{
		[Obsolete("Please use ctor with 'logger' parameter")]
		protected BaseHttpEvents()
		{
		}

		protected BaseHttpEvents(ILogger<BaseHttpEvents> logger) : base(logger)
		{
		}
	}
}
