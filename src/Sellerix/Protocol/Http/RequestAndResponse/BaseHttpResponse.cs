/*
 * Empty base class for HTTP responses; the generic operation requires TResponse to derive from it.
 */
using Sellerix.Protocol.Http.Attributes;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	[Preserve]
	public abstract class BaseHttpResponse : IBaseResponse
    {
    }
}
