namespace GooglePlayGames.BasicApi.Nearby
{

	/// <summary>
	/// Handles discovery of nearby endpoints.
	/// </summary>
	public interface IDiscoveryListener
	{

		/// <summary>
		/// This method is called by the nearby service whenever the local device discovers 
		/// an endpoint that is advertising.
		/// </summary>
		/// <param name="discoveredEndpoint">The advertising nearby endpoint.</param>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// This method is called when a previously discovered endpoint goes away.
		/// </summary>
		/// <remarks>
		/// This can happen in several circumstances, including: the endpoint
		/// stops advertising, the endpoint moves out of range, the endpoint
		/// develops an error and is unable to continue advertising, or the user
		/// denies the discovery. The client should assume that the endpointId is
		/// no longer valid, and stop any UI component that references it.
		/// </remarks>
		/// <param name="lostEndpointId">The endpoint ID of the endpoint that went away.</param>
		void OnEndpointLost(string lostEndpointId);
	}
}
