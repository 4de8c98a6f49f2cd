/*
 * Configuration source for app identity, encoding and per-environment server URLs. The extension
 * resolves the URL for the configured Environment, and AppVersion and AppKey also feed request
 * signing.
 */
using System;

#nullable enable

namespace Sellerix.Protocol.Http.Interfaces
{
	public interface IConfigurationsPersistence
	{
		string AppId { get; }

		string AppVersion { get; }

		string AppKey { get; }

		string ContentEncoding { get; }

		string ContentType { get; }

		string Environment { get; }

		string GetServerUrl(string environment);
	}

	public static class IConfigurationsPersistenceExt
	{
		public static string GetCurrentServerUrl(this IConfigurationsPersistence configurationsPersistence)
		{
			return configurationsPersistence.GetServerUrl(configurationsPersistence.Environment);
		}
	}
}
