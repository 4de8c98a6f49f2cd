/*
 * Session contract that takes a set of required header names and a dictionary for header values.
 */
using System.Collections.Generic;

namespace Sellerix.Protocol.Http.Interfaces
{
	public interface ISessionPersistence
	{
		void GetRequestRequiredHeaderValues(HashSet<string> requestRequiredHeader,
			Dictionary<string, string> headerValues);
	}
}
