namespace Sellerix.Protocol.RequestAndResponse
{
	/// <summary>
	/// Marks an operation's or event's response.
	/// </summary>
	public interface IBaseResponse
	{
	}
}
