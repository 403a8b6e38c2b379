/*
 * Drives the main menu: which panels show for the game state, and a queue of popups for unlocked
 * special skins. Start refreshes missions and panel visibility, queues any special skins whose
 * counters reached their thresholds, then shows the first queued skin. The queue is the user's
 * m_animationSkinUnlocked list, and one popup is shown at a time, with hiding it triggering the
 * next. Game start and game over events refresh panel visibility.
 */
using System;
using UnityEngine;

public class MenuController : MonoBehaviour {
	public GameObject m_missionReminder;
	public GameObject m_bestScore;
	public GameObject m_currency;
	public GameObject m_score;
	public GameObject m_menu;
	public GameObject m_bottomBar;

	public GameObject m_hint;
	public GameObject m_prefabSkinSpecialUnlocked;
	private GameObject _skinUnlocked;

	private void Start() {
		NotificationSystem.Subscribe (this);
		UpdateMission ();
		UpdateDisplay ();

		// Queueing runs before showing, so skins that just reached a threshold can appear in this
		// same Start.
		CheckSpecialSkin ();
		UpdateSkinUnlocked ();

		AudioSystem.EnableMixer (false);
		AudioSystem.PlayMusic ("MusicGame");
	}

	/// <summary>
	/// Each special skin is queued at most once: only if it is not owned, not already queued, and
	/// its counter meets the threshold (5 fails, 50 ads, 5 shares, 3000 play time, 20000 currency,
	/// 200 deaths, 20 gifts, 30 missions). Each queued skin also publishes a NewSkinEvent.
	/// </summary>
	private void CheckSpecialSkin() {
		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Fail) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Fail) == false) {
				if (Obdevel.Game.User.m_minigameFailCount >= 5) {
					int skin = (int)SpecialSkin.Fail;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Ad) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Ad) == false) {
				if (Obdevel.Game.User.m_adWatchCount >= 50) {
					int skin = (int)SpecialSkin.Ad;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Share) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Share) == false) {
				if (Obdevel.Game.User.m_shareCount >= 5) {
					int skin = (int)SpecialSkin.Share;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.PlayTime) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.PlayTime) == false) {
				if (Obdevel.Game.User.m_playTime >= 3000) {
					int skin = (int)SpecialSkin.PlayTime;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Currency) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Currency) == false) {
				if (Obdevel.Game.User.m_currencyCount >= 20000) {
					int skin = (int)SpecialSkin.Currency;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Dead) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Dead) == false) {
				if (Obdevel.Game.User.m_deadCount >= 200) {
					int skin = (int)SpecialSkin.Dead;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Gift) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Gift) == false) {
				if (Obdevel.Game.User.m_giftCounter >= 20) {
					int skin = (int)SpecialSkin.Gift;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}

		if (Obdevel.Game.User.m_skins.Contains ((int)SpecialSkin.Mission) == false) {
			if (Obdevel.Game.User.m_animationSkinUnlocked.Contains ((int)SpecialSkin.Mission) == false) {
				if (Obdevel.Game.User.m_missionCount >= 30) {
					int skin = (int)SpecialSkin.Mission;
					Obdevel.Game.User.m_animationSkinUnlocked.Add (skin);
					NotificationSystem.Publish (new NewSkinEvent(SkinUnlockType.Special, skin));
				}
			}
		}
	}

	private void UpdateSkinUnlocked() {
		// Shows a popup only from the menu, with a queued id, a prefab set and no popup already
		// open.
		if (GameController.Started == false && Obdevel.Game.User.m_animationSkinUnlocked.Count > 0 && m_prefabSkinSpecialUnlocked != null && _skinUnlocked == null) {
			int currentSkinId = Obdevel.Game.User.m_animationSkinUnlocked [0];
			// The id leaves the queue before the lookup, so an id missing from the skin data is
			// dropped without a popup.
			Obdevel.Game.User.m_animationSkinUnlocked.RemoveAt (0);

			SkinSetting newSkinUnlocked = Obdevel.Game.Data.m_skins.Find ((SkinSetting f) => {
				return (f.m_id == currentSkinId);
			});

			if (newSkinUnlocked != null) {
				AudioSystem.PlaySFX ("SkinUnlock");

				// The hint is hidden and the screen blurred before the popup is created on top.
				m_hint.SetActive (false);
				BlurSystem.BlurScreen (BlurMode.Normal);

				NotificationSystem.Publish (new PopupDisplayEvent ());

				_skinUnlocked = Instantiate (m_prefabSkinSpecialUnlocked);
				// The popup canvas renders with the main camera, and its display and selection
				// components get the same skin.
				_skinUnlocked.GetComponent<Canvas> ().worldCamera = Camera.main;
				_skinUnlocked.GetComponent<SkinSettingDisplay>().SetSetting (newSkinUnlocked);
				_skinUnlocked.GetComponent<SkinSelection> ().SetSetting (newSkinUnlocked);

				// Ownership is granted when the popup appears, which also stops CheckSpecialSkin
				// from queueing that skin again.
				if (Obdevel.Game.User.m_skins.Contains (currentSkinId) == false) {
					Obdevel.Game.User.m_skins.Add (currentSkinId);
				}
			}
		}
	}

	private void UpdateMission() {
		MissionSystem.RefreshMission ();
	}

	/// <summary>
	/// E.g. on first launch, not started and with gameCounter 0, only the menu shows. During a
	/// game, currency and score show, while menu and best score hide.
	/// </summary>
	private void UpdateDisplay() {
		m_menu.SetActive (GameController.Started == false);
		m_missionReminder.SetActive (false);
		m_bestScore.SetActive (Obdevel.Game.User.m_gameCounter > 0 && GameController.Started == false);
		m_currency.SetActive (GameController.IsGameOver == false && (GameController.Started == true || Obdevel.Game.User.m_gameCounter > 0));
		m_score.SetActive (GameController.Started == true && GameController.IsGameOver == false);
		m_bottomBar.SetActive (Obdevel.Game.User.m_gameCounter > 0);
	}

	/// <summary>
	/// Hiding a popup lets the next queued skin be shown, on the next frame, once the hide has
	/// finished (menu and blur restored) so the new popup covers the menu again.
	/// </summary>
	public void HandleEvent(PopupHideEvent p_event) {
		// The popup hidden is the skin's own (it covers the menu); its Destroy only lands at the end of the frame.
		_skinUnlocked = null;
		// Invoke finds the method by name, so renaming UpdateSkinUnlocked breaks this without a
		// compile error.
		Invoke ("UpdateSkinUnlocked", 0f);
	}

	/// <summary>
	/// Refreshes the panels only when the start event is flagged as delayed.
	/// </summary>
	public void HandleEvent(StartGameEvent p_event) {
		if (p_event.m_delay == true) {
			UpdateDisplay ();
		}
	}

	/// <summary>
	/// Game over hides score and currency, since both require IsGameOver to be false.
	/// </summary>
	public void HandleEvent(GameOverEvent p_event) {
		UpdateDisplay ();
	}
}
