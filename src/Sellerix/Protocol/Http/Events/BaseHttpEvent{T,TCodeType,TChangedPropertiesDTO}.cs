/*
 * Turns an HTTP response contract and its changed-properties DTO into a CustomHttpEventData for a
 * typed event. Both objects are logged through the base event, then packed with the event's Code.
 * The non-generic overload casts its interface arguments and forwards to the typed one, so callers
 * holding only interfaces can use it.
 */
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Protocol.CustomEvents;
using Sellerix.Protocol.Http.Helpers;
using Sellerix.Protocol.RequestAndResponse;

using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Events
{
    public abstract class BaseHttpEvent<T, TCodeType, TChangedPropertiesDTO> :
        BaseEvent<T, TCodeType, TChangedPropertiesDTO>,
        IBaseHttpEvent
        where T : IBaseResponse, new() where TCodeType : struct where TChangedPropertiesDTO : IBaseDTO, new()
    {
        /// <summary>
        /// Defaults to true; derived events can override it to return false.
        /// </summary>
        public virtual bool TrackMissedEvent => true;

        public CustomHttpEventData ProcessResponse(T dataContract, TChangedPropertiesDTO changePropertiesDTO)
        {
            base.LogEvent(dataContract);
            base.LogChanged(changePropertiesDTO);

            return new CustomHttpEventData(this.Code, dataContract, changePropertiesDTO);
        }

        /// <summary>
        /// Non-generic entry point; throws InvalidCastException if the arguments are not T and
        /// TChangedPropertiesDTO.
        /// </summary>
        public CustomHttpEventData ProcessResponse(IBaseResponse dataContract, IBaseDTO changePropertiesDTO)
        {
            return this.ProcessResponse((T) dataContract, (TChangedPropertiesDTO) changePropertiesDTO);
        }
    }
}
