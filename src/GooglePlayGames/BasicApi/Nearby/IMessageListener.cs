namespace GooglePlayGames.BasicApi.Nearby
{

	/// <summary>
	/// Handles sending and delivery of messages to and from a nearby endpoint. 
	/// </summary>
	public interface IMessageListener
	{

		/// <summary>
		/// A message has been received.
		/// </summary>
		/// <param name="remoteEndpointId">The endpoint from whom the message was
		/// received. This is the ID that was earlier supplied by the nearby service in the
		/// <see cref="IDiscoveryListener.OnEndpointFound(EndpointDetails)"/> method.</param>
		/// <param name="data">The payload received from the endpoint. This is a
		/// raw binary blob.</param>
		/// <param name="isReliableMessage">If set to <c>true</c> this message is
		/// considered "reliable", and should be delivered exactly once (in order).</param>
		void OnMessageReceived(string remoteEndpointId, byte[] data,
			bool isReliableMessage);

		/// <summary>
		/// Called when a remote endpoint disconnects or is otherwise unreachable.
		/// </summary>
		/// <remarks>
		/// If the app receives an onDisconnect message from the nearby service,
		/// it should use this call to remove that endpoint from the list of endpoint
		/// IDs with which to communicate.
		/// </remarks>
		/// <param name="remoteEndpointId">The endpoint that went away.</param>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}
}
