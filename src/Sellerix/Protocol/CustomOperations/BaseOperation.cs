using System;
using System.Threading;
using System.Threading.Tasks;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.CustomOperations
{
	public abstract class BaseOperation<TRequest, TResponse, TCodeType, TErrorType> : IBaseOperation
		where TRequest : IBaseRequest
		where TResponse : IBaseResponse
		where TCodeType : struct
		where TErrorType : struct
	{
	}

	/// <summary>
	/// Runs an operation: its own work gives the response and the changed properties, which are
	/// packed, serialized, into the instance that ResponseInstance makes.
	/// </summary>
	public abstract class BaseOperation<TRequest, TResponse, TCodeType, TErrorType, TChangedPropertiesDTO> :
		BaseOperation<TRequest, TResponse, TCodeType, TErrorType>
		where TRequest : IBaseRequest
		where TResponse : IBaseResponse
		where TCodeType : struct
		where TErrorType : struct
		where TChangedPropertiesDTO : IBaseDTO
	{
		public abstract byte Code { get; }

		/// <summary>
		/// The TCodeType name of Code.
		/// </summary>
		public string CodeName => Enum.GetName(typeof(TCodeType), Code);

		protected abstract IOperationResponse ResponseInstance();

		protected abstract TResponse OnOperationRequestInner(TRequest request, IPeer peer,
			out TChangedPropertiesDTO changePropertiesDTO);

		/// <summary>
		/// The operation's exceptions are not caught; the return code stays as ResponseInstance
		/// made it.
		/// </summary>
		public IOperationResponse OnOperationRequest(TRequest request, IPeer peer)
		{
			var response = OnOperationRequestInner(request, peer, out var changePropertiesDTO);

			var operationResponse = ResponseInstance();
			operationResponse.OperationCode = Code;
			operationResponse.SetResponse(Serializer.Serialize(response));
			operationResponse.SetChanged(Serializer.Serialize(changePropertiesDTO));

			return operationResponse;
		}

		public Task<IOperationResponse> OnOperationRequestAsync(TRequest request, IPeer peer)
		{
			return OnOperationRequestAsync(request, peer, CancellationToken.None);
		}

		public Task<IOperationResponse> OnOperationRequestAsync(TRequest request, IPeer peer,
			CancellationToken cancellationToken)
		{
			return Task.Run(() => OnOperationRequest(request, peer), cancellationToken);
		}
	}
}
