/*
 * Rebuilds the card list under m_root whenever a mission succeeds, updates or the stack changes.
 * Each rebuild destroys the previous cards, creates one card for Game.User.MissionCurrent, and
 * appends a next-mission countdown card when no mission is current and a next-mission timestamp is
 * pending. The lists are created in Awake, before Start runs the first rebuild, so every later
 * event handler finds them ready.
 */
using System.Collections.Generic;
using UnityEngine;
using Obdevel;
using UnityEngine.UI;

public class MissionStackDisplay : MonoBehaviour
{
    public GameObject m_prefabMission;
    public GameObject m_prefabNextMissionTimer;
    public Transform m_root;
    public Text m_title;
    public bool m_disableTitleHide;

    /// <summary>
    /// Every card GameObject created by the last rebuild, so the next rebuild can destroy them.
    /// </summary>
    private List<GameObject> _stack;
    /// <summary>
    /// Displays matching the mission cards in _stack; cleared together with it.
    /// </summary>
    private List<MissionDataDisplay> _missions;
    private int _index;

    void Awake()
    {
        NotificationSystem.Subscribe(this);
        _missions = new List<MissionDataDisplay>();
        _stack = new List<GameObject>();
    }
    void Start()
    {
        UpdateDisplay();
    }

    public void HandleEvent(MissionSuccessEvent p_event)
    {
        UpdateDisplay();
    }

    public void HandleEvent(MissionStackUpdateEvent p_event)
    {
        UpdateDisplay();
    }

    public void HandleEvent(MissionUpdateEvent p_event)
    {
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        for (int i = 0; i < _stack.Count; i++)
        {
            // Old cards are destroyed before new ones are made, so repeated events never pile up
            // duplicate cards.
            Destroy(_stack[i]);
        }

        _stack.Clear();
        _missions.Clear();

        Mission mission = Game.User.MissionCurrent;
        // A mission card is created on every rebuild, and SetMission receives whatever
        // MissionCurrent returns.
        GameObject card = Instantiate(m_prefabMission, Vector3.zero, Quaternion.identity, m_root);
        MissionDataDisplay display = card.GetComponent<MissionDataDisplay>();
        display.SetMission(mission);
        _missions.Add(display);
        _stack.Add(card);

        if (m_title != null)
        {
            // The mission card has just been added, so the count is at least one and the title is
            // shown.
            m_title.gameObject.SetActive(m_disableTitleHide || _stack.Count > 0);
            m_title.text = LanguageManager.GetStringForKey("title.mission");
        }


        // The countdown card appears only when a positive next-mission timestamp is pending, a
        // prefab is assigned and no mission is current.
        if (Game.User.m_nextMissionTimestamp > 0 && m_prefabNextMissionTimer != null && Game.User.MissionCurrent == null)
        {
            GameObject timerCard = Instantiate(m_prefabNextMissionTimer, Vector3.zero, Quaternion.identity, m_root);
            _stack.Add(timerCard);
        }

    }
}
