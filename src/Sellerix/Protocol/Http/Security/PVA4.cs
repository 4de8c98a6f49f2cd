/*
 * Signs requests with chained HMAC-SHA256. GetSignature hashes a newline-joined canonical request
 * and wraps that hash with the algorithm, timestamp and credential scope. It then derives a key
 * from the secret through date, region and service, and returns the HMAC of the result as hex.
 * GenerateAuthorizationHeader places that signature in a "Credential=..., SignedHeaders=...,
 * Signature=..." value, and both sides must build every piece byte for byte alike.
 */
using Sellerix.Extensions;
using System;
using System.Security.Cryptography;

namespace Sellerix.Protocol.Http.Security
{
	public static class PVA4
	{
		public static byte[] Hash(byte[] data)
		{
			using (SHA256 sha256 = SHA256.Create())
			{
				return sha256.ComputeHash(data);
			}
		}

		private static byte[] HmacSHA256(String data, byte[] key)
		{
			using (HMACSHA256 hmacsha256 = new HMACSHA256(key))
			{
				return hmacsha256.ComputeHash(data.GetUTF8Bytes());
			}
		}

		public static byte[] GetSignatureKey(string key, string dateStamp, string regionName, string serviceName)
		{
			// Each HMAC output keys the next step, so the order date, region, service,
			// "pva4_request" has to match; the secret is prefixed with "PVA4" first.
			byte[] kSecret = ("PVA4" + key).GetUTF8Bytes();
			byte[] kDate = HmacSHA256(dateStamp, kSecret);
			byte[] kRegion = HmacSHA256(regionName, kDate);
			byte[] kService = HmacSHA256(serviceName, kRegion);
			return HmacSHA256("pva4_request", kService);
		}

		/// <summary>
		/// The result is lowercase hex as produced by Hex(); the server must compare
		/// it in the same form.
		/// </summary>
		public static string Signature(string stringToSign, byte[] signingKey)
		{
			return HmacSHA256(stringToSign, signingKey).Hex();
		}

		public static string CreateStringToSign(string algorithm, DateTime date, string awsRegion, string awsService,
			string hashedCanonicalRequest)
		{
			return string.Format(
				"{0}{1}{2}{1}{3}{1}{4}",
				algorithm,
				'\n',
				RequestDate(date),
				CredentialScope(date, awsRegion, awsService),
				hashedCanonicalRequest);
		}

		public static string RequestDate(DateTime date)
		{
			// Formats the date as given into 16 characters of the form yyyyMMddTHHmmssZ; the Z is
			// literal, and the date is not converted to UTC.
			return date.ToString("yyyyMMdd'T'HHmmss'Z'");
		}

		private static string CredentialScope(DateTime date, string awsRegion, string awsService)
		{
			return String.Format("{0:yyyyMMdd}/{1}/{2}/pva4_request", date, awsRegion, awsService);
		}

		public static string CanonicalRequest(string httpRequestMethod, string canonicalURI, string canonicalQueryString,
			string canonicalHeaders, string signedHeaders, string hashedRequestPayload)
		{
			// There are seven arguments but six fields: the newline {1} separates method, URI,
			// query string, headers, signed header list and payload hash.
			return string.Format("{0}{1}" +
								  "{2}{1}" +
								  "{3}{1}" +
								  "{4}{1}" +
								  "{5}{1}" +
								  "{6}",
				httpRequestMethod,
				'\n',
				canonicalURI,
				canonicalQueryString,
				canonicalHeaders,
				signedHeaders,
				hashedRequestPayload);
		}

		/// <summary>
		/// https://docs.aws.amazon.com/general/latest/gr/sigv4-add-signature-to-request.html
		/// </summary>
		public static string GenerateAuthorizationHeader(DateTime date,
			string httpRequestMethod,
			string canonicalURI,
			string canonicalHeaders,
			string signedHeaders,
			string hashedRequestPayload,
			string algorithm, string awsRegion, string awsService,
			string apiSecretKey, string apiKey)
		{
			var signature = GetSignature(date, httpRequestMethod, canonicalURI, canonicalHeaders, signedHeaders,
				hashedRequestPayload,
				algorithm, awsRegion, awsService, apiSecretKey);

			// apiKey appears only as text in the header, while apiSecretKey is what produces the
			// signature.
			return algorithm + " " + "Credential=" + apiKey + "/" + CredentialScope(date, awsRegion, awsService) + ", " +
				   "SignedHeaders=" + signedHeaders + ", " + "Signature=" + signature;
		}

		public static string GetSignature(
			DateTime date,
			string httpRequestMethod,
			string canonicalURI,
			string canonicalHeaders,
			string signedHeaders,
			string hashedRequestPayload,
			string algorithm, string awsRegion, string awsService,
			string apiSecretKey)
		{
			// The query string is always empty, which leaves an empty line in the canonical
			// request.
			var canonicalRequest = CanonicalRequest(
				httpRequestMethod,
				canonicalURI,
				"",
				canonicalHeaders,
				signedHeaders,
				hashedRequestPayload);

			var hashedCanonicalRequest = Hash(canonicalRequest.GetUTF8Bytes()).Hex();

			var stringToSign = CreateStringToSign(algorithm, date, awsRegion, awsService, hashedCanonicalRequest);
			// The date stamp uses the same yyyyMMdd form as the credential scope, so the derived
			// key and the scope name the same day.
			var signingKey = GetSignatureKey(apiSecretKey, date.ToString("yyyyMMdd"), awsRegion, awsService);

			return Signature(stringToSign, signingKey);
		}
	}
}
