/*
 * Data-contract operation response that adds a required ReturnCode and an optional DebugMessage to
 * the operation code and parameters; BaseHttpOperation fills Headers only for return codes 0 and
 * 1.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellerix.Protocol.Http.Attributes;

namespace Sellerix.Protocol.Http.RequestAndResponse
{
	[Preserve]
	[DataContract]
	public class CustomHttpOperationResponse : CustomHttpOperation, IHttpOperationResponse
	{
		public CustomHttpOperationResponse()
		{
		}

		public CustomHttpOperationResponse(byte operationCode) : base(operationCode)
		{
		}

		public CustomHttpOperationResponse(byte operationCode, short returnCode,
			Dictionary<byte, List<byte>> parameters) : base(operationCode, parameters)
		{
			ReturnCode = returnCode;
		}

		/// <summary>
		/// Without a return code the response gets 0, which is one of the two codes that receive
		/// response headers.
		/// </summary>
		public CustomHttpOperationResponse(byte operationCode, Dictionary<byte, List<byte>> parameters) : this(operationCode, 0, parameters)
		{
		}

		[Preserve]
		[DataMember(Order = 0, IsRequired = true)]
		public override byte OperationCode { get; set; }

		[Preserve]
		[DataMember(Order = 1, IsRequired = true)]
		public short ReturnCode { get; set; }

		[Preserve]
		[DataMember(Order = 2, IsRequired = false)]
		public override Dictionary<byte, List<byte>> Parameters { get; set; }

		[Preserve]
		[DataMember(Order = 3, IsRequired = false)]
		public string DebugMessage { get; set; }
	}
}
