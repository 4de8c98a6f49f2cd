using Microsoft.Extensions.Logging;

namespace Sellerix.Protocol.BaseNetwork
{
	/// <summary>
	/// Base for a set of network actions of type T, with the logger it was given.
	/// </summary>
	public abstract class NetworkActions<T>
	{
		protected readonly ILogger Logger;

		protected NetworkActions()
		{
		}

		protected NetworkActions(ILogger logger)
		{
			Logger = logger;
		}
	}
}
