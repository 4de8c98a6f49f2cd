/*
 * Handler signatures: both take a request and a peer, and the first also returns a
 * changed-properties DTO through out.
 */
using System;
using Sellerix.Protocol.CustomOperations;

namespace Sellerix.Protocol.Http.Operations
{
    #region Delegate
    public delegate TR OperationRequestHandler<in T, out TR, TChangedPropertiesDTO>(T request, IPeer peer, out TChangedPropertiesDTO changePropertiesDTO);
    public delegate TR OperationRequestAsyncHandler<in T, out TR>(T request, IPeer peer);
    #endregion
}
