using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Fetches report through callbacks paired with a ResponseStatus, and cache reads may return
	/// nothing. IncrementEvent has no callback, and its uint step count cannot be negative.
	/// </summary>
	public interface IEventsClient
	{
		/// <summary>
		/// Gets all events.
		/// </summary>
		/// <param name="source">The source of the events. 
		/// Cache-only does not provide any guarantee that events will be returned.</param>
		/// <param name="callback">The operation status and the events retrieved.</param>
		void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Gets the event specified.
		/// </summary>
		/// <param name="source">The source of the event. 
		/// Cache-only does not provide any guarantee that the event will be returned.</param>
		/// <param name="eventId">The event Id.</param>
		/// <param name="callback">The operation status and the event.</param>
		void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments the specified event.
		/// </summary>
		/// <param name="eventId">The event Id to increment.</param>
		/// <param name="stepsToIncrement">The amount to increment by.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
