/*
 * Adds a string-keyed header dictionary to IOperation.
 */
using System.Collections.Generic;
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	public interface IHttpOperation : IOperation
	{
		Dictionary<string, string> Headers { get; set; }
	}
}
