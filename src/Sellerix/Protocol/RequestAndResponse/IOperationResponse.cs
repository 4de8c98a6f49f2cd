namespace Sellerix.Protocol.RequestAndResponse
{
	/// <summary>
	/// The result of an operation request.
	/// </summary>
	public interface IOperationResponse : IOperation
	{
	}
}
