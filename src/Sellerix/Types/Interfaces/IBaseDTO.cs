namespace Sellerix.Types.Interfaces
{
	/// <summary>
	/// Marks a DTO of the properties that an operation or event changed.
	/// </summary>
	public interface IBaseDTO
	{
	}
}
