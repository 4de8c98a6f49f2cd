/*
 * Every request reports itself valid with a null error message, and these members are not virtual.
 */
using Sellerix.Protocol.Http.Attributes;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	[Preserve]
	public abstract class BaseHttpRequest : IBaseRequest
    {
		public bool IsValid => true;

		public string GetErrorMessage()
		{
			return null;
		}
	}
}
