namespace Sellerix.Protocol.CustomOperations
{
	/// <summary>
	/// The other side of an operation request.
	/// </summary>
	public interface IPeer
	{
		string Id { get; }
	}
}
