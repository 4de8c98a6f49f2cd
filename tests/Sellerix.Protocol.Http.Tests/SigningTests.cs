/*
 * Pins the PVA4 signing helpers to fixed expected values: the payload hash, the signature, the
 * full Authorization header and the signature produced through ClientLogin with the test Config.
 */
using System;
using System.Text;
using Sellerix.Extensions;
using Sellerix.Protocol.Http.Helpers;
using Sellerix.Protocol.Http.Security;
using Xunit;

namespace Sellerix.Protocol.Http.Tests
{
	/// <summary>
	/// The expected values were computed apart from this code, with Python's hmac and hashlib.
	/// </summary>
	public class SigningTests
	{
		private static readonly DateTime Date = new DateTime(2026, 8, 1, 12, 34, 56, DateTimeKind.Utc);
		/// <summary>
		/// Newline-terminated name:value lines in the same form Program builds; the date line is
		/// Date in the request-date format.
		/// </summary>
		private const string Headers = "Content-Type:application/json\nhost:localhost\nx-pva-date:20260801T123456Z\n";
		private const string PostSignature = "589ace2986e09a9914385dd3682816841ea03c99ab612854c4deb4d040dc47e9";

		private static string PayloadHash => PVA4.Hash(Encoding.UTF8.GetBytes("{\"User\":\"ann\"}")).Hex();

		[Fact]
		public void SignsRequestAsComputedIndependently()
		{
			Assert.Equal("176637eb7068714a15d9df6a92ff9625a3c5f86525205d7ccf64c79f0e1899e7", PayloadHash);
			Assert.Equal(PostSignature, PVA4.GetSignature(Date, "Post", "/Users/Login", Headers,
				Constants.SignedHeaders, PayloadHash, Constants.Algorithm, "api", "1.2.3", "secret"));
			// The Authorization header is the algorithm, then Credential built from the access
			// key, the day and the two scope arguments, then SignedHeaders and the signature.
			Assert.Equal("PVA4-HMAC-SHA256 Credential=key/20260801/api/1.2.3/pva4_request, " +
				"SignedHeaders=Content-Type;host;x-pva-date, Signature=" + PostSignature,
				PVA4.GenerateAuthorizationHeader(Date, "Post", "/Users/Login", Headers, Constants.SignedHeaders,
					PayloadHash, Constants.Algorithm, "api", "1.2.3", "secret", "key"));
			// ClientLogin with the test Config is expected to return only the signature, equal to
			// the one from the direct call above.
			Assert.Equal(PostSignature, new ClientLogin().GenerateAuthorizationHeader("/Users/Login", Date, Headers,
				PayloadHash, new Config()));
		}
	}
}
