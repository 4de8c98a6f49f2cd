/*
 * Base for HTTP operations that decode a request, run the base operation pipeline and attach
 * response headers. Raw bytes or a base64 string are deserialized to TRequest and passed to the
 * base class's sync or async OnOperationRequest. The result is cast to
 * CustomHttpOperationResponse, and UpdateHeaders fills Headers from the server peer when
 * ReturnCode is 0 or 1. IsValidHeaders checks incoming headers against RequiredRequestHeaders and
 * leaves the value checks to the peer. The required header lists and the canonical URL are built
 * lazily from abstract members and then cached for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using Sellerix.Extensions;
using Sellerix.Logger;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.Helpers;
using Sellerix.Protocol.Http.Interfaces;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Protocol.Http.Security;
using Sellerix.Protocol.RequestAndResponse;

using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Operations
{
    public abstract class BaseHttpOperation<TRequest, TResponse, TCodeType, TErrorType, TSession, TChangedPropertiesDTO>
        : BaseOperation<TRequest, TResponse, TCodeType, TErrorType, TChangedPropertiesDTO>, IBaseHttpOperation
        where TRequest : BaseHttpRequest where TResponse : BaseHttpResponse
        where TCodeType : struct where TErrorType : struct
        where TSession : ISessionPersistence where TChangedPropertiesDTO : IBaseDTO
    {
        /// <summary>
        /// Lazy caches: once set, later changes in the abstract enumerables or names are not picked
        /// up.
        /// </summary>
        private IList<string> _requiredRequestHeaders;
        private IList<string> _requiredResponseHeaders;
        private string _canonicalUrl;

        public abstract HttpMethodType HttpMethod { get; }
        protected abstract string ControllerName { get; }
        protected abstract string RouteName { get; }

        public abstract bool IsConcurred { get; }
        public abstract bool IsAsync { get; }

        protected abstract IEnumerable<string> RequiredRequestHeadersEnumerable { get; }
        protected abstract IEnumerable<string> RequiredResponseHeadersEnumerable { get; }

        /// <summary>
        /// Copies the enumerable into a List on first read, so an iterator-based override is
        /// enumerated once per instance; later reads return that same mutable list.
        /// </summary>
        public IList<string> RequiredRequestHeaders => _requiredRequestHeaders ?? (_requiredRequestHeaders = new
                                                           List<string>(this.RequiredRequestHeadersEnumerable));

        public IList<string> RequiredResponseHeaders => _requiredResponseHeaders ?? (_requiredResponseHeaders = new
                                                            List<string>(this.RequiredResponseHeadersEnumerable));

        /// <summary>
        /// Joined as ControllerName + "/" + RouteName, so "orders" and "list" give "orders/list"; a
        /// null part concatenates as empty, giving "/list".
        /// </summary>
        public string GetCanonicalUrl => _canonicalUrl ?? (_canonicalUrl = this.ControllerName + "/" +
                                                                           this.RouteName);

        #region Security

        /// <summary>
        /// Passes the HTTP method name, the request parts, the fixed signed-header and algorithm
        /// constants, and the configuration's AppVersion and AppKey to PVA4.GetSignature, and
        /// returns its result unchanged.
        /// </summary>
        private string GenerateAuthorizationHeader(string canonicalUri,
                                                   DateTime date,
                                                   string canonicalHeaders,
                                                   string hashedRequestPayload,
                                                   IConfigurationsPersistence configurations)
        {
            return PVA4.GetSignature(date, HttpMethod.ToString(), canonicalUri, canonicalHeaders,
                Constants.SignedHeaders,
                hashedRequestPayload, Constants.Algorithm, "api", configurations.AppVersion,
                configurations.AppKey);
        }

        #endregion

        #region OnResponse
        
        /// <summary>
        /// Empty hooks for derived operations to override; per its annotation, response may be
        /// null.
        /// </summary>
        protected virtual void OnResponseInner([CanBeNull] TResponse response,
                                               [NotNull] TSession sessionPersistence) { }

        protected virtual void OnResponseHeadersInner([NotNull] Dictionary<string, string> headers,
                                                      [NotNull] TSession sessionPersistence) { }

        #endregion
        #region Ctors

        protected BaseHttpOperation() { }
        #endregion
        #region Running methods
        /// <summary>
        /// Walks RequiredRequestHeaders in order and returns false at the first header that is
        /// absent, null or empty, or rejected by the matching peer check, logging a warning for
        /// each failure. An empty required list returns true. Key matching follows the comparer of
        /// the dictionary passed in.
        /// </summary>
        public bool IsValidHeaders(IDictionary<string, string> headers, IServerPeer serverPeer)
        {
            foreach (var requiredHeader in this.RequiredRequestHeaders)
            {
                string headerValue;
                if (!headers.TryGetValue(requiredHeader, out headerValue))
                {
                    InternalLog.Log.ByLevel(LogLevel.Warning,
                        "[{0}] '{1}' Header '{2}' required",
                        this.Code, this.CodeName, requiredHeader);
                    return false;
                }
                if (string.IsNullOrEmpty(headerValue))
                {
                    InternalLog.Log.ByLevel(LogLevel.Warning,
                        "[{0}] '{1}' Header '{2}' is null or empty",
                        this.Code, this.CodeName, requiredHeader);
                    return false;
                }
                switch (requiredHeader)
                {
                    case Constants.HeaderX:
                        if (!serverPeer.IsValidHeaderX(headerValue))
                        {
                            InternalLog.Log.ByLevel(LogLevel.Warning,
                                "[{0}] '{1}' Header '{2}' is not valid with value '{3}'",
                                this.Code, this.CodeName, requiredHeader, headerValue);
                            return false;
                        }
                        break;
                    case Constants.HeaderX_APP_ID:
                        if (!serverPeer.IsValidAppId(headerValue))
                        {
                            InternalLog.Log.ByLevel(LogLevel.Warning,
                                "[{0}] '{1}' Header '{2}' is not valid with value '{3}'",
                                this.Code, this.CodeName, requiredHeader, headerValue);
                            return false;
                        }
                        break;
                    case Constants.HeaderX_APP_V:
                        if (!serverPeer.IsValidVersion(headerValue))
                        {
                            InternalLog.Log.ByLevel(LogLevel.Warning,
                                "[{0}] '{1}' Header '{2}' is not valid with value '{3}'",
                                this.Code, this.CodeName, requiredHeader, headerValue);
                            return false;
                        }
                        break;
                    // Required names other than the three known ones still pass: for them, only
                    // presence and a non-empty value are checked.
                    default:
                        InternalLog.Log.ByLevel(LogLevel.Warning,
                            "[{0}] '{1}' Header '{2}' with value '{3}', not checked'",
                            this.Code, this.CodeName, requiredHeader, headerValue);
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Supplies the response type that the HTTP entry points below cast the base result to.
        /// </summary>
        protected override IOperationResponse ResponseInstance()
        {
            return new CustomHttpOperationResponse();
        }

        /// <summary>
        /// Encodes the whole payload to base64 only when Information logging is enabled, which
        /// avoids that cost otherwise, then deserializes it and forwards it to the typed overload.
        /// </summary>
        public CustomHttpOperationResponse OnOperationRequest([NotNull] byte[] bytes, IServerPeer peer)
        {
            if (InternalLog.Log.ShouldLog(LogLevel.Information))
            {
                InternalLog.Log.ByLevel(LogLevel.Information,
                    "[{0}] '{1}' Request: peer={2}, base64='{3}', length={4}",
                    this.Code, this.CodeName, peer.Id, Convert.ToBase64String(bytes), bytes.Length);
            }

            var request = Serializer.Deserialize<TRequest>(bytes);

            return OnOperationRequest(request, peer);
        }


        public CustomHttpOperationResponse OnOperationRequest(TRequest request, IServerPeer serverPeer)
        {
            // The cast throws InvalidCastException if the base pipeline returns any other
            // IOperationResponse type.
            var operationResponse = (CustomHttpOperationResponse) base.OnOperationRequest(request, serverPeer);

            // Headers are set after the base pipeline has run, so ReturnCode is already final when
            // UpdateHeaders reads it.
            UpdateHeaders(serverPeer, operationResponse);

            return operationResponse;
        }

        /// <summary>
        /// Not async: it decodes here and returns the task from OnOperationAsyncRequest without a
        /// token, so decode and deserialize errors throw directly instead of through the task.
        /// </summary>
        public Task<CustomHttpOperationResponse> OnOperationRequestAsync(string base64, IServerPeer peer)
        {
            // A null string becomes empty, which Convert decodes to a zero-length array instead of
            // throwing ArgumentNullException; malformed base64 still throws FormatException.
            base64 = base64 ?? string.Empty;

            var bytes = Convert.FromBase64String(base64);

            if (InternalLog.Log.ShouldLog(LogLevel.Information))
            {
                InternalLog.Log.ByLevel(LogLevel.Information,
                    "[{0}] '{1}' Request: peer={2}, base64='{3}', length={4}",
                    this.Code, this.CodeName, peer.Id, base64, bytes.Length);
            }

            var request = Serializer.Deserialize<TRequest>(bytes);

            return OnOperationAsyncRequest(request, peer);
        }

        /// <summary>
        /// Decodes the same way as the overload above, but awaits the base async pipeline with the
        /// caller's token; being async, decode errors surface through the returned task.
        /// </summary>
        public async Task<CustomHttpOperationResponse> OnOperationRequestAsync(string base64,
                                                                               IServerPeer peer,
                                                                               CancellationToken cancellationToken)
        {
            base64 = base64 ?? string.Empty;

            var bytes = Convert.FromBase64String(base64);

            if (InternalLog.Log.ShouldLog(LogLevel.Information))
            {
                InternalLog.Log.ByLevel(LogLevel.Information,
                    "[{0}] '{1}' Request: peer={2}, base64='{3}', length={4}",
                    this.Code, this.CodeName, peer.Id, base64, bytes.Length);
            }

            var request = Serializer.Deserialize<TRequest>(bytes);

            var operationResponse =
                (CustomHttpOperationResponse) await base.OnOperationRequestAsync(request, peer, cancellationToken);

            UpdateHeaders(peer, operationResponse);

            return operationResponse;
        }

        /// <summary>
        /// Awaits the base async pipeline without a token, then sets headers the same way the sync
        /// path does.
        /// </summary>
        public async Task<CustomHttpOperationResponse> OnOperationAsyncRequest(TRequest request, IServerPeer serverPeer)
        {
            var operationResponse =
                (CustomHttpOperationResponse) await base.OnOperationRequestAsync(request, serverPeer);

            UpdateHeaders(serverPeer, operationResponse);

            return operationResponse;
        }

        /// <summary>
        /// Only ReturnCode 0 or 1 gets headers from the peer; any other code clears Headers to
        /// null. For example, ReturnCode 2 leaves the response without headers and never calls
        /// UpdateHeaderX.
        /// </summary>
        private void UpdateHeaders(IServerPeer serverPeer, CustomHttpOperationResponse operationResponse)
        {
            if (operationResponse.ReturnCode == 0 ||
                operationResponse.ReturnCode == 1)
            {
                operationResponse.Headers = GetResponseHeaders(serverPeer);
            }
            else
            {
                operationResponse.Headers = null;
            }
        }

        /// <summary>
        /// Returns null, not an empty dictionary, when no response headers are required. Only
        /// HeaderX is produced, from serverPeer.UpdateHeaderX; other names are logged and left out,
        /// so the result can be empty. A name listed twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, string> GetResponseHeaders(IServerPeer serverPeer)
        {
            if (this.RequiredResponseHeaders.Count == 0)
            {
                return null;
            }
            var dictResponseHeaders = new Dictionary<string, string>(RequiredResponseHeaders.Count);

            foreach (var responseHeaderName in this.RequiredResponseHeaders)
            {
                switch (responseHeaderName)
                {
                    case Constants.HeaderX:
                        dictResponseHeaders.Add(Constants.HeaderX, serverPeer.UpdateHeaderX());
                        break;

                    default:
                        InternalLog.Log.ByLevel(LogLevel.Warning,
                            "[{0}] '{1}' Header '{2}' not set", 
                            this.Code, this.CodeName, responseHeaderName);
                        break;
                }
            }

            return dictResponseHeaders;
        }

        #endregion
    }
}
