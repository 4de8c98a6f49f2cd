using Microsoft.Extensions.Logging;

namespace Sellerix.Logger
{
	/// <summary>
	/// Logging by level that does nothing on a null logger, as InternalLog's is until Init runs.
	/// </summary>
	public static class LoggerLevelExtensions
	{
		public static void ByLevel(this ILogger logger, LogLevel level, string format, params object[] args)
		{
			logger?.Log(level, format, args);
		}

		public static bool ShouldLog(this ILogger logger, LogLevel level)
		{
			return logger != null && logger.IsEnabled(level);
		}
	}
}
