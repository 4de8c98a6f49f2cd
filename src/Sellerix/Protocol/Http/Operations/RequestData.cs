/*
 * Holds request body bytes, a URL and headers; the fields are readonly, but the array and
 * dictionary themselves can still be changed.
 */
using System.Collections.Generic;

namespace Sellerix.Protocol.Http.Operations
{
	public class RequestData
	{
		public RequestData(byte[] dataBytes, string url, Dictionary<string, string> headers)
		{
			DataBytes = dataBytes;
			Url = url;
			Headers = headers;
		}

		public readonly byte[] DataBytes;
		public readonly string Url;
		public readonly Dictionary<string, string> Headers;
	}
}
