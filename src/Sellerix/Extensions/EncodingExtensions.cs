/*
 * Adds a string-to-UTF-8 helper and a bytes-to-hex helper; Program uses the hex helper on the
 * payload hash before signing.
 */
using System.Text;

namespace Sellerix.Extensions
{
	public static class EncodingExtensions
	{
		public static byte[] GetUTF8Bytes(this string value)
		{
			return Encoding.UTF8.GetBytes(value);
		}

		/// <summary>
		/// Lowercase hex, two digits a byte.
		/// </summary>
		public static string Hex(this byte[] bytes)
		{
			var builder = new StringBuilder(bytes.Length * 2);
			foreach (var b in bytes)
			{
				// The x2 format pads to two digits, so 10 becomes "0a".
				builder.Append(b.ToString("x2"));
			}

			return builder.ToString();
		}
	}
}
