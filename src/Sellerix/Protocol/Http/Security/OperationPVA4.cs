/*
 * Signs an HTTP operation with PVA4. It uses the enum name of the method (for example "Post"),
 * region "api", the app version as the service and the app key as the secret, and returns only the
 * hex signature rather than a full header value.
 */
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.Helpers;
using System;
using Sellerix.Protocol.Http.Operations;

namespace Sellerix.Protocol.Http.Security
{
	public static class OperationPVA4
	{
		public static string GenerateAuthorizationHeader(this IBaseHttpOperation baseHttpOperation, string canonicalUri, DateTime date, string canonicalHeaders, string hashedRequestPayload, IConfigurationsPersistence configurations)
		{
			return PVA4.GetSignature(
				date,
				baseHttpOperation.HttpMethod.ToString(),
				canonicalUri,
				canonicalHeaders,
				Constants.SignedHeaders,
				hashedRequestPayload,
				Constants.Algorithm,
				"api",
				configurations.AppVersion,
				configurations.AppKey);
		}
	}
}
