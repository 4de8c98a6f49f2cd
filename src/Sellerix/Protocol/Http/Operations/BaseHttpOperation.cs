/*
 * Non-generic base for server-side HTTP operations. It builds a "Controller/Route" path, caches
 * the subclass's required header names as lists, checks request headers against an IServerPeer,
 * and attaches response headers to successful results. OnOperationRequest and
 * OnOperationAsyncRequest run BaseOperation first and then fill Headers; IsValidHeaders is not
 * called from them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sellerix.Logger;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Enums;
using Sellerix.Protocol.Http.RequestAndResponse;
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.Operations
{
    public abstract class BaseHttpOperation : BaseOperation
    {
        private IList<String> _requiredRequestHeaders;

        private IList<String> _requiredResponseHeaders;

        public abstract HttpMethodType HttpMethod { get; }

        protected abstract String ControllerName { get; }

        protected abstract String RouteName { get; }

        protected abstract Boolean IsConcurred { get; }

        protected abstract IEnumerable<String> RequiredRequestHeadersEnumerable { get; }


        protected abstract IEnumerable<String> RequiredResponseHeadersEnumerable { get; }


        public IList<String> RequiredRequestHeaders
        {
            // The list is built on first read and reused afterwards, so later changes to the
            // enumerable are not seen; a null enumerable makes the List constructor throw
            // ArgumentNullException.
            get { return this._requiredRequestHeaders ?? (this._requiredRequestHeaders = new List<String>(this.RequiredRequestHeadersEnumerable)); }
        }

        public IList<String> RequiredResponseHeaders
        {
            get { return this._requiredResponseHeaders ?? (this._requiredResponseHeaders = new List<String>(this.RequiredResponseHeadersEnumerable)); }
        }

        public String GetCanonicalUrl
        {
            // Unlike the generic base, this is recomputed on every read; for example, controller
            // "User" and route "Login" give "User/Login".
            get { return this.ControllerName + "/" + this.RouteName; }
        }

        protected Dictionary<String, String> GetResponseHeaders(IServerPeer serverPeer)
        {
            // When no response headers are required this returns null, not an empty dictionary.
            if (this.RequiredResponseHeaders.Count == 0)
            {
                return null;
            }

            Dictionary<String, String> headers = new Dictionary<String, String>(this.RequiredResponseHeaders.Count);

            foreach (String responseHeader in this.RequiredResponseHeaders)
            {
                // Only "X" gets a value, which comes from the peer. Any other name, including
                // null, is logged and left out, and a duplicate "X" makes Add throw
                // ArgumentException.
                if (responseHeader != null && responseHeader == "X")
                {
                    headers.Add("X", serverPeer.UpdateHeaderX());
                }
                else
                {
                    Log.w("Header '{0}' not set", responseHeader);
                }
            }

            return headers;
        }

        /// <summary>
        /// Because it is declared with new, this runs only when called through a BaseHttpOperation
        /// reference. The base result must be a CustomHttpOperationResponse, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public new CustomHttpOperationResponse OnOperationRequest(IBaseRequest request, IServerPeer serverPeer)
        {
            CustomHttpOperationResponse response = (CustomHttpOperationResponse) base.OnOperationRequest(request, (IPeer) serverPeer);
            // Return codes 0 and 1 get response headers; any other code sets Headers to null.
            if (response.ReturnCode == 0 || response.ReturnCode == 1)
            {
                response.Headers = this.GetResponseHeaders(serverPeer);
            }
            else
            {
                response.Headers = null;
            }

            return response;
        }

        public new async Task<CustomHttpOperationResponse> OnOperationAsyncRequest(IBaseRequest request, IServerPeer serverPeer)
        {
            // The same header rule as the synchronous path, applied after the base call completes.
            CustomHttpOperationResponse response = (CustomHttpOperationResponse) await base.OnOperationRequestAsync(request, (IPeer) serverPeer);
            if (response.ReturnCode == 0 || response.ReturnCode == 1)
            {
                response.Headers = this.GetResponseHeaders(serverPeer);
            }
            else
            {
                response.Headers = null;
            }

            return response;
        }

        public Boolean IsValidHeaders(IDictionary<String, String> headers, IServerPeer serverPeer)
        {
            // Names are checked in list order, and checking stops at the first failure. An empty
            // list returns true, and headers that are not in the list are never inspected.
            foreach (String headerName in this.RequiredRequestHeaders)
            {
                String headerValue;
                // The lookup uses the comparer of the caller's dictionary, while the switch below
                // matches case-sensitively. For example, required ["X-APP-ID", "Foo"] with
                // {X-APP-ID: "a", Foo: ""} passes the peer's app-id check and then fails on the
                // empty Foo.
                if (!headers.TryGetValue(headerName, out headerValue))
                {
                    Log.w("Header '{0}' required", headerName);
                    return false;
                }
                if (String.IsNullOrEmpty(headerValue))
                {
                    Log.w("Header '{0}' is null or empty", headerName);
                    return false;
                }

                switch (headerName)
                {
                    case "X":
                        if (!serverPeer.IsValidHeaderX(headerValue))
                        {
                            Log.w("Header '{0}' is not valid with value '{1}'", headerName, headerValue);
                            return false;
                        }
                        break;
                    case "X-APP-ID":
                        if (!serverPeer.IsValidAppId(headerValue))
                        {
                            Log.w("Header '{0}' is not valid with value '{1}'", headerName, headerValue);
                            return false;
                        }
                        break;
                    case "X-APP-V":
                        if (!serverPeer.IsValidVersion(headerValue))
                        {
                            Log.w("Header '{0}' is not valid with value '{1}'", headerName, headerValue);
                            return false;
                        }
                        break;
                    // Names other than X, X-APP-ID and X-APP-V pass after a warning, with no check
                    // of their value.
                    default:
                        Log.w("Header '{0}' with value '{1}', not checked", headerName, headerValue);
                        break;
                }
            }

            return true;
        }
    }
}
