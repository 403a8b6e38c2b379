using System.Collections.Generic;
using Obdevel;
using UnityEngine;

/// <summary>
/// A dealt mission and its progress. Saved inside UserData by JsonUtility, so its state is plain
/// fields and its MissionData is found again by name.
/// </summary>
[System.Serializable]
public class Mission
{
    public string m_name;
    public float m_progression;
    /// <summary>
    /// Id of the skin the condition asks for, 0 when the data sets no condition.
    /// </summary>
    public int m_conditionSkin;
    public int m_gameCount;
    public int m_reward;
    public bool m_success;
    public bool m_failed;

    public Mission() { }

    public Mission(MissionData p_data)
    {
        m_name = p_data.m_name;
        m_reward = p_data.m_reward;
        if (p_data.m_conditionSkin)
        {
            // The condition asks for one of the skins the player owns, drawn at random.
            List<SkinSetting> owned = Game.Data.m_skins.FindAll(s => Game.User.m_skins.Contains(s.m_id));
            if (owned.Count > 0)
            {
                m_conditionSkin = owned[Random.Range(0, owned.Count)].m_id;
            }
        }
    }

    /// <summary>
    /// Null once the game data no longer holds a mission of that name.
    /// </summary>
    public MissionData Data
    {
        get { return Game.Data.m_missions.Find(m => m.m_name == m_name); }
    }

    public float Percent
    {
        get { return Data == null ? 0f : Mathf.Clamp01(m_progression / Mathf.Max(1, Data.m_goalValue)); }
    }

    public bool Success { get { return m_success; } set { m_success = value; } }
    public bool Failed { get { return m_failed; } set { m_failed = value; } }
    public bool Finished { get { return m_success || m_failed; } }

    /// <summary>
    /// "mission.<goal>" (+ ".session" or ".timer" by type) with {0} the goal and {1} the timer,
    /// then "mission.condition" with the skin's name when a skin is asked for.
    /// </summary>
    public string Description
    {
        get
        {
            MissionData data = Data;
            if (data == null)
            {
                return string.Empty;
            }
            string key = "mission." + data.m_goal.ToString().ToLowerInvariant();
            if (data.m_type == MissionType.Session)
            {
                key += ".session";
            }
            else if (data.m_type == MissionType.SessionWithTimer)
            {
                key += ".timer";
            }
            string text = string.Format(LanguageManager.GetStringForKey(key), data.m_goalValue, data.m_timer);
            SkinSetting skin = data.m_conditionSkin ? Game.Data.m_skins.Find(s => s.m_id == m_conditionSkin) : null;
            if (skin != null)
            {
                text += " " + string.Format(LanguageManager.GetStringForKey("mission.condition"), skin.m_name);
            }
            return text;
        }
    }
}
