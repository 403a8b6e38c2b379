/*
 * Holds the player's saved state: counters, currency, owned skins, mission and gift stacks, and
 * audio settings. The class is marked serializable, and its file path is fixed under
 * Application.persistentDataPath. The accessors check their inputs before returning a mission or
 * skin, and they return null when nothing valid is found. AddCurrency is the path that changes the
 * balance: it applies the skin bonus and then caps the result.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Obdevel;

[System.Serializable]
public class UserData {

	public bool m_localNotificationReminderAsked;
	public List<int> m_animationSkinUnlocked;
	public int m_newSkin;
	public int m_missionCount;
	public int m_minigameFailCount;
	public int m_forcedAd ;
	public int m_forcedAdCounter;
	public int m_adWatchCount;
	public int m_shareCount;
	public int m_playTime;
	public int m_currencyCount;
	public int m_deadCount;
	public int m_missionTimerCount;
	public int m_gameCounter;
	public int m_giftCounter;
	public int m_adRewardCounter;
	public int m_currency;
	public int m_bestScore;
	public List<int> m_skins;
	public int m_skinSelected;
	public bool m_randomSelection;
	/// <summary>
	/// A value of -1 means no gift or mission timestamp has been set yet.
	/// </summary>
	public int m_nextGiftTimestamp = -1;
	public int m_nextMissionTimestamp = -1;
	public Mission m_mission;
	public List<MissionData> m_missionStack;
	public List<int> m_giftStack;
	public List<int> m_adRewardStack;
	public int m_minigameCount;
	public int m_purchaseCount;
	public Boolean m_musicMute;
	public Boolean m_sfxMute;

	private static string _path;

	public UserData() {
		m_animationSkinUnlocked = new List<int>();
		// A new user starts out owning only skin id 1.
		m_skins = new List<int>(){1};
		m_missionStack = new List<MissionData>();
		m_adRewardStack = new List<int>();
		m_giftStack = new List<int>();
		m_mission = null;
	}
	public Mission MissionCurrent {
		get {
			// A mission without Data counts as no mission, so callers only need to check for null.
			if (m_mission != null && m_mission.Data != null) {
				return m_mission;
			} else {
				return null;
			}
		}
	}
	public static string Path {
		get {
			// The path is built once and cached in a static field shared by every instance.
			if (_path == null) {
				_path = Application.persistentDataPath + "/user.dat";
			}
			return _path;
		}
	}
	public SkinSetting SkinSelected {
		get {
			SkinSetting skinSelected = null;
			// This returns null when random selection is on, when no skin is chosen (id 0 or
			// below), or when the id matches no entry in Game.Data.m_skins.
			if (!m_randomSelection) {
				for (int i = 0; i < Game.Data.m_skins.Count; i++) {
					var skin = Game.Data.m_skins [i];
					if (m_skinSelected > 0 && m_skinSelected == skin.m_id) {
						skinSelected = skin;
						break;
					}
				}
			}
			return skinSelected;
		}
	}
    public void AddCurrency(int p_currency) {
        m_currency += p_currency;
        m_currencyCount += p_currency;

        // Owning the DoubleCurrency skin doubles every gain: adding 10 adds 20 to both totals.
        if (Game.User.m_skins.Contains((int)SpecialSkin.DoubleCurrency)) {
            m_currency += p_currency;
            m_currencyCount += p_currency;
        }
        // The cap is applied after doubling and only to m_currency; m_currencyCount is not capped
        // and grows without limit.
        m_currency = Mathf.Clamp(m_currency, 0, 99999999);
    }
}
