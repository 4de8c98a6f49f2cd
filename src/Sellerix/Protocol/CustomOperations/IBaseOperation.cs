namespace Sellerix.Protocol.CustomOperations
{
	/// <summary>
	/// Marks an operation.
	/// </summary>
	public interface IBaseOperation
	{
	}
}
