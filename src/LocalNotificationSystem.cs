/*
 * Tracks time spent in the background and manages one local gift notification with id 1. Pausing
 * records the time and schedules the notification; resuming cancels it and, after a long absence,
 * reloads the game scene. The Escape key, which is the Android back button, sends the app to the
 * background on Android and quits on other platforms.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LocalNotificationSystem : MonoBehaviour {
	public static LocalNotificationSystem _instance;
	public static int m_thresholdBackgroundReboot = 10 * 60;//10 minutes

	private int _timeStamp;

	private void Awake () {
		// Only the first instance records the start time and subscribes.
		if (_instance == null) {
			_instance = this;

			_timeStamp = Obdevel.Utils.Timestamp ();

			NotificationSystem.Subscribe (this);
		}
	}

	public static void RegisterPush () {
	}

	private void OnApplicationPause(bool pauseStatus) {
		if (_instance != null) {
			if (pauseStatus == false) {
				int currentTimestamp = Obdevel.Utils.Timestamp ();
				int timestampDiffSeconds = currentTimestamp - _instance._timeStamp;

				// E.g. paused at 1000 and resumed at 1700: the difference of 700 exceeds 600, so
				// pools are cleared and SceneGame reloads.
				if (timestampDiffSeconds > m_thresholdBackgroundReboot) {
					PoolManager.ClearAll();
					SceneManager.LoadScene ("SceneGame");
				}
				MinigameSystem.m_loopDisplay = 0;

				_instance._timeStamp = Obdevel.Utils.Timestamp ();

				ClearLocalNotification ();
			} else {
				_instance._timeStamp = Obdevel.Utils.Timestamp ();

				AddLocalNotification ();
			}
		}
	}

	private void ClearLocalNotification() {
		LocalNotification.CancelNotification (1);
	}

	private void AddLocalNotification() {
		ClearLocalNotification ();

		if (GiftSystem.RemainingTime > 0) {
			// The notification fires when the gift timer would reach zero; with no remaining time,
			// none is scheduled.
			System.TimeSpan timeToShow = TimeSpan.FromSeconds (GiftSystem.RemainingTime);
			LocalNotification.SendNotification (1, timeToShow, string.Empty, LanguageManager.GetStringForKey("notification.gift"));
		}
	}

	public void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Application.platform == RuntimePlatform.Android) {
				AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call<bool>("moveTaskToBack", true);
			} else {
				Application.Quit ();
			}
		}
	}
}
