using Obdevel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message or the current mission in the bar for a few seconds, then hides it.
/// A mission reminder does not cover a message still showing.
/// m_root must be a child, so Update keeps running while it is hidden.
/// </summary>
public class InfoBar : MonoBehaviour
{
    public GameObject m_root;
    public Text m_text;
    public GameObject m_iconSuccess;
    public GameObject m_iconFail;
    public float m_messageTime = 3f;

    private static InfoBar _instance;
    private InfoType _type;
    private float _timer;

    void Awake()
    {
        _instance = this;
        m_root.SetActive(false);
    }

    public static void DisplayMessage(string p_text, InfoIcon p_icon)
    {
        if (_instance != null)
        {
            _instance.Display(InfoType.Message, p_text, p_icon, _instance.m_messageTime);
        }
    }

    public static void DisplayMission(int p_seconds)
    {
        Mission mission = Game.User.MissionCurrent;
        if (_instance != null && mission != null && _instance._type != InfoType.Message)
        {
            _instance.Display(InfoType.Mission, mission.Description, InfoIcon.None, p_seconds);
        }
    }

    void Display(InfoType p_type, string p_text, InfoIcon p_icon, float p_seconds)
    {
        _type = p_type;
        _timer = p_seconds;
        m_text.text = p_text;
        if (m_iconSuccess != null)
        {
            m_iconSuccess.SetActive(p_icon == InfoIcon.Success);
        }
        if (m_iconFail != null)
        {
            m_iconFail.SetActive(p_icon == InfoIcon.Fail);
        }
        m_root.SetActive(true);
    }

    void Update()
    {
        if (_type != InfoType.None)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _type = InfoType.None;
                m_root.SetActive(false);
            }
        }
    }
}
