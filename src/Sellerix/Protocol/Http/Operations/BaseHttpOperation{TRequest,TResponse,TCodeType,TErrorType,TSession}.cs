/*
 * Generic base for HTTP operations typed by request, response, code, error and session. It caches
 * its required header lists and canonical URL on first read. It also exposes session-aware
 * response hooks through IBaseHttpOperation<TSession>, and these do nothing until overridden.
 */
using System.Collections.Generic;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Operations
{
	public abstract class BaseHttpOperation<TRequest, TResponse, TCodeType, TErrorType, TSession> :
		BaseOperation<TRequest, TResponse, TCodeType, TErrorType>, IBaseHttpOperation<TSession>
		where TRequest : BaseHttpRequest
		where TResponse : BaseHttpResponse
		where TCodeType : struct
		where TErrorType : struct
		where TSession : ISessionPersistence
	{
		public abstract HttpMethodType HttpMethod { get; }
		protected abstract string ControllerName { get; }
		protected abstract string RouteName { get; }
		public abstract bool IsConcurred { get; }
		public abstract bool IsAsync { get; }

		public IList<string> RequiredRequestHeaders =>
			_requiredRequestHeaders ??
			(_requiredRequestHeaders = new List<string>(RequiredRequestHeadersEnumerable));

		public IList<string> RequiredResponseHeaders =>
			_requiredResponseHeaders ??
			(_requiredResponseHeaders = new List<string>(RequiredResponseHeadersEnumerable));

		private IList<string> _requiredRequestHeaders;
		private IList<string> _requiredResponseHeaders;
		private string _canonicalUrl;

		/// <summary>
		/// Cached on first read, so ControllerName and RouteName must be settled by then; later
		/// changes are not reflected.
		/// </summary>
		public string GetCanonicalUrl =>
			_canonicalUrl ??
			(_canonicalUrl = ControllerName + "/" + RouteName);

		protected abstract IEnumerable<string> RequiredRequestHeadersEnumerable { get; }
		protected abstract IEnumerable<string> RequiredResponseHeadersEnumerable { get; }

		protected virtual void OnResponseInner(TResponse response, TSession sessionPersistence)
		{
		}

		public void OnResponseInner(IBaseResponse response, TSession sessionPersistence)
		{
			// A response of another type throws InvalidCastException; null passes through as null
			// because TResponse is a reference type.
			OnResponseInner((TResponse) response, sessionPersistence);
		}

		public virtual void OnResponseHeadersInner(Dictionary<string, string> headers, TSession sessionPersistence)
		{
		}
	}
}
