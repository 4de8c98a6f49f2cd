namespace Sellerix.Protocol.RequestAndResponse
{
	/// <summary>
	/// Marks an operation's request.
	/// </summary>
	public interface IBaseRequest
	{
	}
}
