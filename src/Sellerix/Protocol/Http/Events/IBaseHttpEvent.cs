/*
 * Event contract that adds a TrackMissedEvent flag to IBaseEvent.
 */
using Sellerix.Protocol.CustomEvents;

namespace Sellerix.Protocol.Http.Events
{
	public interface IBaseHttpEvent : IBaseEvent
	{
		bool TrackMissedEvent { get; }
	}
}
