/*
 * Abstract HTTP event base over BaseEvent, plus a contravariant single-argument event handler
 * delegate.
 */
using Sellerix.Protocol.CustomEvents;

namespace Sellerix.Protocol.Http.Events
{
    public abstract class BaseHttpEvent : BaseEvent
    {
        protected BaseHttpEvent()
        {
        }
    }

    public delegate void CustomEventHandler<in T>(T request);
}
