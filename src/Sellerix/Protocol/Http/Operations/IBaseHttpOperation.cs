/*
 * Contract describing an HTTP operation: its method, concurrency and async flags, required header
 * lists and canonical "Controller/Route" URL. The generic form adds callbacks that receive the
 * response and its headers together with a TSession.
 */
using System.Collections.Generic;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.Operations
{
	public interface IBaseHttpOperation: IBaseOperation
	{
		HttpMethodType HttpMethod { get; }
		bool IsConcurred { get; }
		bool IsAsync { get; }
		IList<string> RequiredRequestHeaders { get; }
		IList<string> RequiredResponseHeaders { get; }
		string GetCanonicalUrl { get; }
	}

	public interface IBaseHttpOperation<TSession> : IBaseHttpOperation
	{
		void OnResponseInner(IBaseResponse response, TSession sessionPersistence);

		void OnResponseHeadersInner(Dictionary<string, string> headers, TSession sessionPersistence);
	}
}
