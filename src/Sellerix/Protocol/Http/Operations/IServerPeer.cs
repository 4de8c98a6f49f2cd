/*
 * Peer checks that HTTP operations call to validate request header values and to produce the
 * HeaderX response value.
 */
using Sellerix.Protocol.CustomOperations;

namespace Sellerix.Protocol.Http.Operations
{
    public interface IServerPeer : IPeer
    {
        bool IsValidHeaderX(string value);
        bool IsValidAppId(string value);
        string UpdateHeaderX();
        bool IsValidVersion(string value);
    }
}
