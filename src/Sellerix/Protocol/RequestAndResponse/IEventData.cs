namespace Sellerix.Protocol.RequestAndResponse
{
	/// <summary>
	/// The payload of an event.
	/// </summary>
	public interface IEventData : IOperation
	{
		/// <summary>
		/// The event's code.
		/// </summary>
		byte Code { get; set; }
	}
}
