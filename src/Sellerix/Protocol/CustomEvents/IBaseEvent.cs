namespace Sellerix.Protocol.CustomEvents
{
	/// <summary>
	/// Marks an event.
	/// </summary>
	public interface IBaseEvent
	{
	}
}
