/*
 * Sends game events to Unity Analytics as named custom events. The component subscribes itself to
 * NotificationSystem when it wakes up. Each HandleEvent overload takes one event type and calls
 * Analytics.CustomEvent once with a fixed event name and a small dictionary of parameters read
 * from the event or from the current user. Several events are sent with an empty dictionary, so
 * only their name and count are recorded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Obdevel;

public class TrackingAnalytics : MonoBehaviour {

	void Awake() {
		// Subscribing in Awake rather than Start registers the handlers before any other
		// component's Start can raise an event.
		NotificationSystem.Subscribe(this);
	}
		
	#region HANDLE EVENTS
	public void HandleEvent(StartGameEvent p_event) {
		// Delayed starts are not reported, so each game start is counted only once it is not
		// delayed.
		if (!p_event.m_delay) {
			// "Empty" and 0 are sent when the user has no current mission or that mission has no
			// Data, so the event always carries both keys.
			var missionName = "Empty";
			var missionCount = 0;
			if (Game.User.MissionCurrent != null && Game.User.MissionCurrent.Data != null) {
				missionName = Game.User.MissionCurrent.Data.m_name;
				missionCount = Game.User.MissionCurrent.m_gameCount;
			}

			Analytics.CustomEvent("GameStart", 
				new Dictionary<string, object>() {
			      { "MissionName", missionName},
				  { "MissionGameCount", missionCount},
			  }
			);
		}
	}
	public void HandleEvent(GameOverEvent p_event) {
		Analytics.CustomEvent("GameOver", 
			new Dictionary<string, object>() {
		      { "Timer", p_event.m_timer},
			  { "Currency", p_event.m_currencyCount},
			  { "Score", p_event.m_score},
		  }
		);
	}
	public void HandleEvent(MissionSuccessEvent p_event) {
		Analytics.CustomEvent("MissionSuccess", 
			new Dictionary<string, object>() {
		      { "MissionGameCount", p_event.m_mission.m_gameCount},
			  { "MissionName", p_event.m_mission.Data.m_name},
		  }
		);
	}
	public void HandleEvent(ReminderGiftEvent p_event) {
		Analytics.CustomEvent("Reminder",
		  new Dictionary<string, object>() {
		  }
		);
	}
	public void HandleEvent(MinigameStartEvent p_event) {
		Analytics.CustomEvent("MinigameStart",
		  new Dictionary<string, object>() {
		  }
		);
	}
	public void HandleEvent(NewSkinEvent p_event) {
		// The skin is sent as a label such as "Skin7" built from its numeric id, and the type enum
		// is sent by its name.
		Analytics.CustomEvent("NewSkin", 
			new Dictionary<string, object>() {
		      { "Skin", "Skin" + p_event.m_id.ToString()},
			  { "Type", p_event.m_type.ToString()},
		  }
		);
	}
	public void HandleEvent(DisplayAdEvent p_event) {
		// The ad type enum is sent as its name rather than its number; WatchAd below uses the same
		// three keys.
		Analytics.CustomEvent("DisplayAd", 
			new Dictionary<string, object>() {
		      { "Currency", p_event.m_currency},
			  { "Value", p_event.m_value},
			  { "AdType", p_event.m_type.ToString()},
		  }
		);
	}
	public void HandleEvent(WatchAdEvent p_event) {
		Analytics.CustomEvent("WatchAd", 
			new Dictionary<string, object>() {
		      { "Currency", p_event.m_currency},
			  { "Value", p_event.m_value},
			  { "AdType", p_event.m_type.ToString()},
		  }
		);
	}
	public void HandleEvent(VideoAdSkippableCompleteEvent p_event) {
		// The completion flag is sent as 1 or 0 rather than as a bool.
		Analytics.CustomEvent("ForcedAd", 
			new Dictionary<string, object>() {
		      { "Complete", (p_event.m_complete)?1:0},
		  }
		);
	}
	public void HandleEvent(RetryMinigamePayEvent p_event) {
		Analytics.CustomEvent("RetryMinigamePay",
		  new Dictionary<string, object>() {
		  }
		);
	}
	public void HandleEvent(RetryMinigameFreeEvent p_event) {
		Analytics.CustomEvent("RetryMinigameFree",
		  new Dictionary<string, object>() {
		  }
		);
	}
	public void HandleEvent(ShareScoreEvent p_event) {
		Analytics.CustomEvent("ShareScore",
			new Dictionary<string, object>() {
		});
	}
	public void HandleEvent(ShareSkinEvent p_event) {
		Analytics.CustomEvent("ShareSkin",
			new Dictionary<string, object>() {
		});
	}
	public void HandleEvent(BuyProductEvent p_event) {
		Analytics.CustomEvent("BuyProduct", 
			new Dictionary<string, object>() {
		      { "Source", p_event.m_source},
		  }
		);
	}
	public void HandleEvent(PurchaseEvent p_event) {
	
	}
	#endregion
}
