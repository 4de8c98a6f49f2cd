/*
 * Shared static logger; Log stays null until Init, and each call to Init replaces it with a logger
 * from a new factory.
 */
using Microsoft.Extensions.Logging;

namespace Sellerix.Protocol.Http
{
	public static class InternalLog
	{
		public static ILogger Log;

		public static void Init(ILoggerProvider provider)
		{
			Log = LoggerFactory.Create(builder => builder.AddProvider(provider)).CreateLogger(typeof(InternalLog));
		}
	}
}
