/*
 * Typed HTTP event base joining BaseEvent with IBaseHttpEvent; TrackMissedEvent defaults to true
 * and can be overridden.
 */
using Sellerix.Protocol.CustomEvents;
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.Events
{
	public abstract class BaseHttpEvent<T, TCodeType> : BaseEvent<T, TCodeType>, IBaseHttpEvent 
		where T : IBaseResponse
		where TCodeType : struct
	{
		public virtual bool TrackMissedEvent => true;
	}
}
