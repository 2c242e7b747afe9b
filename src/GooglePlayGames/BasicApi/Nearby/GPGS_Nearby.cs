using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Messages arrive tagged with the sender's endpoint ID. The reliability flag tells which
    /// delivery channel carried the bytes.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Raised when a message has been received from another client.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Data.</param>
        /// <param name="isReliableMessage">True if this was a reliable message;
        /// false for unreliable.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Raised when a remote endpoint is disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }

    /// <summary>
    /// A loss is reported by ID only, so a listener that tracks found endpoints needs them keyed by
    /// ID.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Raised when a remote endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered end point.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Raised when an endpoint that was previously available for connection
        /// is no longer available.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Possible outcomes for a nearby initialization attempt.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization successful.
        /// </summary>
        Success = 0,
        /// <summary>
        /// The calling application is out of date and requires an update.
        /// </summary>
        VersionUpdateRequired,
        /// <summary>
        /// <para>
        /// An operation has resulted in an error.
        /// </para>
        /// Re-try the operation at a later time.
        /// </summary>
        InternalError
    }
}
