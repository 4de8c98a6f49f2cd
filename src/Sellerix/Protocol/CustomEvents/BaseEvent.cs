/*
 * Defines event base classes: a marker class, a two-type form with no members, and a three-type
 * form whose two log methods both tag their line with Code.
 */
using Microsoft.Extensions.Logging;
using Sellerix.Logger;
using Sellerix.Protocol.Http;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.CustomEvents
{
	public abstract class BaseEvent : IBaseEvent
	{
	}

	public abstract class BaseEvent<T, TCodeType> : BaseEvent
		where T : IBaseResponse
		where TCodeType : struct
	{
	}

	/// <summary>
	/// An event with its code, which logs what it sends.
	/// </summary>
	public abstract class BaseEvent<T, TCodeType, TChangedPropertiesDTO> : BaseEvent
		where T : IBaseResponse, new()
		where TCodeType : struct
		where TChangedPropertiesDTO : IBaseDTO, new()
	{
		public abstract byte Code { get; }

		protected void LogEvent(T dataContract)
		{
			// For code 9 this logs "[9] Event: " followed by the data's string form; ByLevel does
			// nothing while InternalLog.Log is null.
			InternalLog.Log.ByLevel(LogLevel.Information, "[{0}] Event: {1}", Code, dataContract);
		}

		protected void LogChanged(TChangedPropertiesDTO changePropertiesDTO)
		{
			InternalLog.Log.ByLevel(LogLevel.Information, "[{0}] Changed: {1}", Code, changePropertiesDTO);
		}
	}
}
