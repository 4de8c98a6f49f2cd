using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	/// <summary>
	/// The result of an HTTP operation request.
	/// </summary>
	public interface IHttpOperationResponse : IHttpOperation, IOperationResponse
	{
	}
}
