/*
 * Shared HTTP header names, content values, the PVA4 algorithm name and the byte keys under which
 * operation payloads are stored.
 */
namespace Sellerix.Protocol.Http.Helpers
{
	public static class Constants
	{
		public const string HeaderContentType = "Content-Type";
		public const string HeaderAcceptEncoding = "Accept-Encoding";
		public const string ContentType = "application/json";
		public const string HeaderContentEncoding = "Content-Encoding";
		public const string ContentEncodingGzip = "gzip";
		public const string HeaderAuth = "Authorization";
		public const string HeaderX_APP_ID = "X-APP-ID";
		public const string HeaderX_APP_V = "X-APP-V";
		public const string HeaderX_APP_KEY = "X-APP-KEY";
		public const string HeaderAcceptLanguage = "Accept-Language";
		public const string HeaderX_APP_PLATFORM = "X-APP-PLATFORM";
		public const string HeaderX = "X";
		public const string HeaderWWW_Authenticate = "WWW-Authenticate";
		public const string HeaderX_STATUS = "X_STATUS";
		public const string HeaderX_BODY = "X_BODY";
		public const string HeaderAuthorizationApp = "AuthorizationApp";

		public const string HeaderDate = "x-pva-date";
		public const string HeaderContentSHA256 = "x-pva";

		public const string Algorithm = "PVA4-HMAC-SHA256";

		/// <summary>
		/// This is static readonly rather than const and evaluates to
		/// "Content-Type;host;x-pva-date"; HeaderHost can be declared below it because HeaderHost
		/// is a const.
		/// </summary>
		public static readonly string SignedHeaders = HeaderContentType + ";" + HeaderHost + ";" + HeaderDate;

		public const string HeaderHost = "host";

		/// <summary>
		/// CustomHttpOperation reads and writes its Parameters under these keys: 0 for the
		/// changed-properties DTO and 1 for the response.
		/// </summary>
		public const byte ChangedPropertiesDTOParamKey = 0;
		public const byte ResponseParamKey = 1;
	}
}
