/*
 * Data-contract event message over CustomHttpOperation. Its serialized members are OperationCode
 * (required, order 0) and Parameters (optional, order 1), and Code is an alias for OperationCode.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellerix.Protocol.Http.Attributes;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	[Preserve]
	[DataContract]
	public class CustomHttpEventData : CustomHttpOperation, IEventData
	{
		public CustomHttpEventData()
		{
		}

		public CustomHttpEventData(byte operationCode) : base(operationCode)
		{
		}

		/// <summary>
		/// Packs the serialized response and changed properties.
		/// </summary>
		public CustomHttpEventData(byte operationCode, IBaseResponse response, IBaseDTO changePropertiesDTO) :
			base(operationCode)
		{
			// The response goes under key 1 and the changed DTO under key 0; AddTo skips a null
			// serialization result instead of storing it.
			SetResponse(Serializer.Serialize(response));
			SetChanged(Serializer.Serialize(changePropertiesDTO));
		}

		public CustomHttpEventData(byte operationCode, Dictionary<byte, List<byte>> parameters) : base(operationCode,
			parameters)
		{
		}

		[Preserve]
		[DataMember(Order = 0, IsRequired = true)]
		public override byte OperationCode { get; set; }

		[Preserve]
		[DataMember(Order = 1, IsRequired = false)]
		public override Dictionary<byte, List<byte>> Parameters { get; set; }

		/// <inheritdoc />
		public byte Code
		{
			get => OperationCode;
			set => OperationCode = value;
		}
	}
}
