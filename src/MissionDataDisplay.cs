using Obdevel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mission card: description, progress and reward, with the claim button usable while the
/// mission has succeeded. With no mission m_content hides. Claim is the claim button's onClick.
/// </summary>
public class MissionDataDisplay : MonoBehaviour
{
    public GameObject m_content;
    public Text m_description;
    public Text m_progression;
    public Image m_progressionBar;
    public Text m_reward;
    public Button m_claim;

    private Mission _mission;

    public void SetMission(Mission p_mission)
    {
        _mission = p_mission;
        m_content.SetActive(p_mission != null);
        m_claim.interactable = p_mission != null && p_mission.Success;
        if (p_mission != null)
        {
            m_description.text = p_mission.Description;
            m_progression.text = (int)p_mission.m_progression + "/" + p_mission.Data.m_goalValue;
            m_progressionBar.fillAmount = p_mission.Percent;
            m_reward.text = Utils.FormatNumber(p_mission.m_reward);
        }
    }

    public void Claim()
    {
        if (_mission != null && _mission.Success)
        {
            MissionSystem.Claim(_mission);
            // The stack update rebuilds the cards and saves the paid reward.
            NotificationSystem.Publish(new CurrencyUpdateEvent());
            NotificationSystem.Publish(new MissionStackUpdateEvent());
        }
    }
}
