/*
 * Abstract HTTP operation message that stores a serialized response and a changed-properties
 * payload as byte lists in Parameters under fixed keys, plus string headers. Setters copy arrays
 * into new lists, and getters copy them back into new arrays.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Sellerix.Protocol.RequestAndResponse;
using static Sellerix.Protocol.Http.Helpers.Constants;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	public abstract class CustomHttpOperation : IHttpOperation
	{
		protected CustomHttpOperation()
		{
		}

		protected CustomHttpOperation(byte operationCode)
		{
			OperationCode = operationCode;
		}

		protected CustomHttpOperation(byte operationCode, Dictionary<byte, List<byte>> parameters) : this(operationCode)
		{
			Parameters = parameters;
		}

		#region Implementation of IOperation

		public abstract byte OperationCode { get; set; }
		public abstract Dictionary<byte, List<byte>> Parameters { get; set; }

		public Dictionary<string, string> Headers { get; set; }

		#endregion

		#region Implementation of ISettable

		private void AddTo(byte[] bytes, byte key)
		{
			// Null input is ignored, and Parameters is created only when there is something to
			// add.
			if (bytes == null)
				return;
			if (Parameters == null)
				Parameters = new Dictionary<byte, List<byte>>();

			// Add throws ArgumentException if the key already exists, so calling SetResponse or
			// SetChanged twice on the same instance fails.
			Parameters.Add(key, bytes.ToList());
		}

		public void SetResponse(byte[] bytes)
		{
			AddTo(bytes, ResponseParamKey);
		}

		public void SetChanged(byte[] bytes)
		{
			AddTo(bytes, ChangedPropertiesDTOParamKey);
		}

		#endregion

		#region Implementation of IGettable

		[return: MaybeNull]
		public byte[] GetResponse()
		{
			return GetFromParameters(ResponseParamKey);
		}

		[return: MaybeNull]
		public byte[] GetChanged()
		{
			return GetFromParameters(ChangedPropertiesDTOParamKey);
		}

		[return: MaybeNull]
		private byte[] GetFromParameters(byte key)
		{
			// Returns null when Parameters is null, the key is missing or the stored list is null.
			if (Parameters != null &&
				Parameters.TryGetValue(key, out List<byte> value) &&
				value != null)
			{
				return value.ToArray();
			}

			return null;
		}

		#endregion
	}
}
