/*
 * Chooses, tracks and rewards the player's single current mission, kept on Game.User. Missions
 * come from a stack: while fewer than three missions are completed a fixed trio is queued, and
 * after that an eight-slot template is filled with random missions by difficulty. Progress arrives
 * two ways: Update advances survive, travel and score goals and settles timed missions each frame,
 * while the collect, dodge and destroy handlers add one unit through ProgressMission.
 * CheckMissionSuccess marks a success, counts it and publishes MissionSuccessEvent. After Claim,
 * RefreshMission arms a next-mission timestamp, and Update calls NextMissionTimerExpired to draw a
 * mission once that time is reached.
 */
using Obdevel;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MissionSystem : MonoBehaviour
{
    /// <summary>
    /// Reward from the most recent Claim, kept after the mission itself is cleared.
    /// </summary>
    public static int LastReward;

    /// <summary>
    /// Wait between missions: 0 while m_missionCount is 2 or less, so the next mission is due at
    /// once, and 10800 from the third completed mission on.
    /// </summary>
    public static int Timer
    {
        get
        {
            int timmer = 0;
            if (Game.User.m_missionCount > 2)
            {
                timmer = 10800;
            }
            return timmer;
        }
    }

    /// <summary>
    /// Time left until the next mission; negative once the timestamp has passed, and also while it
    /// holds the -1 "none pending" value.
    /// </summary>
    public static int RemainingTime
    {
        get
        {
            int timestamp = Utils.Timestamp();

            return Game.User.m_nextMissionTimestamp - timestamp;
        }
    }

    static MissionSystem Instance;

    void Awake()
    {
        // Only the first instance becomes Instance and subscribes, so each event reaches only one
        // set of handlers.
        if (Instance == null)
        {
            Instance = this;
            NotificationSystem.Subscribe(this);
        }
    }

    /// <summary>
    /// Difficulty wanted for each stack position: positions 0 to 4 normal, 5 and 6 hard, 7 expert;
    /// eight entries in all.
    /// </summary>
    static int[] missionNormalTemplate = new int[] { 1, 1, 1, 1, 1, 2, 2, 3 };

    public static void NewMissionStack()
    {
        // Early phase: missions 16, 07 and 01 are appended in that order, each skipped when not
        // found or already stacked, and NewMission takes the head while fewer than three are
        // completed.
        if (Game.User.m_missionCount < 3)
        {
            MissionData start0 = Game.Data.m_missions.Find(m => m.m_name == "Mission 16");

            if (start0 != null && !Game.User.m_missionStack.Contains(start0))
            {
                Game.User.m_missionStack.Add(start0);
            }

            start0 = Game.Data.m_missions.Find(m => m.m_name == "Mission 07");
            if (start0 != null && !Game.User.m_missionStack.Contains(start0))
            {
                Game.User.m_missionStack.Add(start0);
            }

            start0 = Game.Data.m_missions.Find(m => m.m_name == "Mission 01");
            if (start0 != null && !Game.User.m_missionStack.Contains(start0))
            {
                Game.User.m_missionStack.Add(start0);
            }
        }
        else
        {
            List<MissionData> missionsNormal = Game.Data.m_missions.FindAll(m => m.m_difficulty == 1);
            List<MissionData> missionsHard = Game.Data.m_missions.FindAll(m => m.m_difficulty == 2);
            List<MissionData> missionsExpert = Game.Data.m_missions.FindAll(m => m.m_difficulty == 3);

            // The slot being filled is the current stack size, so entries already present keep
            // their positions and only the tail is filled up to eight.
            while (Game.User.m_missionStack.Count < missionNormalTemplate.Length)
            {
                MissionData mission = null;
                if (missionNormalTemplate[Game.User.m_missionStack.Count] == 1)
                {
                    // An empty difficulty pool makes Range(0, 0) return 0, and indexing the empty
                    // list then throws.
                    mission = missionsNormal[UnityEngine.Random.Range(0, missionsNormal.Count)];
                }
                else if (missionNormalTemplate[Game.User.m_missionStack.Count] == 2)
                {
                    // A best score under 300 turns a hard slot into a normal one; e.g. best 250
                    // gives normal missions in slots 5 and 6.
                    if (Game.User.m_bestScore < 300)
                    {
                        mission = missionsNormal[UnityEngine.Random.Range(0, missionsNormal.Count)];
                    }
                    else
                    {
                        mission = missionsHard[UnityEngine.Random.Range(0, missionsHard.Count)];
                    }
                }
                else if (missionNormalTemplate[Game.User.m_missionStack.Count] == 3)
                {
                    // A best score under 600 turns the expert slot into a hard one; e.g. best 450
                    // gives hard, hard, hard for slots 5 to 7.
                    if (Game.User.m_bestScore < 600)
                    {
                        mission = missionsHard[UnityEngine.Random.Range(0, missionsHard.Count)];
                    }
                    else
                    {
                        mission = missionsExpert[UnityEngine.Random.Range(0, missionsExpert.Count)];
                    }
                }

                // A duplicate draw adds nothing, so the same slot is drawn again on the next pass.
                if (mission != null && !Game.User.m_missionStack.Contains(mission))
                {
                    Game.User.m_missionStack.Add(mission);
                }
            }
        }
    }

    /// <summary>
    /// Settles the current mission after a claim or run and arms the next-mission wait when none is
    /// pending.
    /// </summary>
    public static void RefreshMission()
    {
        float p = 0;
        if (Game.User.MissionCurrent != null)
        {
            p = Game.User.MissionCurrent.Percent;
            if (p >= 1)
            {
                // Percent reaching 1 marks success here without counting it or publishing, unlike
                // CheckMissionSuccess.
                Game.User.MissionCurrent.Success = true;
            }

            if (!Game.User.MissionCurrent.Success && Game.User.MissionCurrent.Data != null)
            {
                // Unsuccessful session missions lose their progress, so they must be done within
                // one run.
                if (Game.User.MissionCurrent.Data.m_type == MissionType.Session || Game.User.MissionCurrent.Data.m_type == MissionType.SessionWithTimer)
                {
                    Game.User.MissionCurrent.m_progression = 0;
                    Game.User.MissionCurrent.Failed = false;
                }
            }
        }

        // The wait is armed only when no timestamp is pending (negative), no mission is current
        // and at least one minigame has been played.
        if (Game.User.m_nextMissionTimestamp < 0 && Game.User.MissionCurrent == null && Game.User.m_minigameCount > 0)
        {
            Game.User.m_nextMissionTimestamp = Utils.Timestamp() + Timer;
        }
    }

    /// <summary>
    /// Draws missions while the due time has passed and no mission is current; each pass first
    /// moves the due time one Timer forward.
    /// </summary>
    public static void NextMissionTimerExpired()
    {
        int timestamp = Utils.Timestamp();
        while (Game.User.m_nextMissionTimestamp <= timestamp && Game.User.MissionCurrent == null)
        {
            Game.User.m_nextMissionTimestamp += Timer;
            NewMission();
        }

        if (Game.User.MissionCurrent != null)
        {
            // -1 marks "no wait pending" so Update stops checking until RefreshMission arms a new
            // time.
            Game.User.m_nextMissionTimestamp = -1;
        }
    }

    /// <summary>
    /// Drops the current mission unclaimed and draws another, without touching the next-mission
    /// timestamp.
    /// </summary>
    public static void Replace()
    {
        Game.User.m_mission = null;
        NewMission();
    }

    public static void NewMission()
    {
        // Does nothing while a mission is current, so extra calls cannot replace it.
        if (Game.User.MissionCurrent == null)
        {
            if (Game.User.m_missionStack.Count == 0)
            {
                MissionSystem.NewMissionStack();
            }
            // The head is used while fewer than three missions are completed, which keeps the
            // fixed order 16, 07, 01; later a random stack entry is drawn.
            MissionData data = Game.User.m_missionStack[0];
            if (Game.User.m_missionCount >= 3)
            {
                data = Game.User.m_missionStack[UnityEngine.Random.Range(0, Game.User.m_missionStack.Count)];
            }
            Game.User.m_mission = new Mission(data);
            // The drawn entry leaves the stack, so it is not offered again until NewMissionStack
            // refills it.
            Game.User.m_missionStack.Remove(data);

            // Tells stack displays to rebuild with the new mission.
            NotificationSystem.Publish(new MissionStackUpdateEvent());
        }
    }

    public void HandleEvent(StartGameEvent p_event)
    {
        // Only delayed starts reset session missions.
        if (p_event.m_delay)
        {
            ResetMissions();
        }
    }

    void ResetMissions()
    {
        Mission mission = Game.User.MissionCurrent;
        if (mission != null && !mission.Success && mission.Data != null)
        {
            // Only session missions restart from zero each run; other types keep their progress
            // across runs.
            if (mission.Data.m_type == MissionType.Session || mission.Data.m_type == MissionType.SessionWithTimer)
            {
                mission.m_progression = 0;
                mission.Failed = false;
            }
        }

        // Published even when nothing was reset, so MissionProgressionDisplay can show the info
        // bar for an unsuccessful mission.
        NotificationSystem.Publish(new MissionResetEvent());
    }

    /// <summary>
    /// Applies a new progress value for event-driven goals, then checks success.
    /// </summary>
    void ProgressMission(Mission p_mission, float p_newProgression)
    {
        // Ignored for a null or finished mission or an unchanged value, so no update is published
        // for those.
        if (p_mission != null && !p_mission.Finished && p_mission.m_progression != p_newProgression)
        {
            // Clamped to the goal, e.g. goal 10 and new value 11 store 10.
            p_mission.m_progression = Mathf.Min(p_newProgression, p_mission.Data.m_goalValue);
            // The update is published before the success check, so displays show the final count
            // before MissionSuccessEvent.
            NotificationSystem.Publish(new MissionUpdateEvent(p_mission));
            CheckMissionSuccess(p_mission);
        }
    }

    /// <summary>
    /// Marks success once and counts it toward m_missionCount, which selects both the stack phase
    /// and Timer.
    /// </summary>
    private static void CheckMissionSuccess(Mission p_mission)
    {
        // The !Success guard keeps the count from rising twice when the check runs on later
        // frames.
        if (p_mission.m_progression >= p_mission.Data.m_goalValue && !p_mission.Success)
        {
            p_mission.Success = true;
            p_mission.Failed = false;
            Game.User.m_missionCount++;
            NotificationSystem.Publish(new MissionSuccessEvent(p_mission));
        }
    }


    void Update()
    {
        Mission mission = Game.User.MissionCurrent;
        if (mission != null && !mission.Finished && mission.Data != null)
        {
            if (mission.Data.m_type == MissionType.SessionWithTimer &&
                GameController.CurrentTime >= mission.Data.m_timer)
            {
                // Reaching the time limit settles the mission: progress at or past the goal succeeds
                // and anything else fails.
                if (mission.m_progression >= mission.Data.m_goalValue)
                {
                    CheckMissionSuccess(mission);
                }
                else
                {
                    // The failure event is published before the flags change, so handlers still
                    // see the mission's earlier Failed and Success values.
                    NotificationSystem.Publish(new MissionFailureEvent(mission));
                    mission.Failed = true;
                    mission.Success = false;
                }
            }

            // Survive progress is seconds alive, counted only while a run is active and not
            // paused, resuming or over.
            if (mission.Data.m_goal == MissionGoal.Survive && 
                GameController.Started && 
                !GameController.IsPaused && 
                !GameController.IsResuming &&
                !GameController.IsGameOver)
            {
                // When the mission data demands a skin, progress counts only while the player's
                // skin id matches the mission's.
                if (!mission.Data.m_conditionSkin || GameController.Skin.m_id == mission.m_conditionSkin)
                {
                    if (mission.m_progression < mission.Data.m_goalValue)
                    {
                        // Dividing by timeScale turns scaled frame time back into real time, e.g.
                        // 0.04 at timeScale 2 adds 0.02.
                        mission.m_progression += Time.deltaTime / Time.timeScale;
                    }
                    else
                    {
                        // Success is checked on the frame after the goal is reached, and no
                        // MissionUpdateEvent is published for survive progress.
                        CheckMissionSuccess(mission);
                    }
                }
            }

            if (mission.Data.m_goal == MissionGoal.Travel &&
               GameController.Started &&
               !GameController.IsPaused &&
               !GameController.IsResuming &&
               !GameController.IsGameOver)
            {
                if (!mission.Data.m_conditionSkin || GameController.Skin.m_id == mission.m_conditionSkin)
                {
                    if (mission.m_progression < mission.Data.m_goalValue)
                    {
                        // The whole-number part is kept so an update is published only when it
                        // changes, e.g. 4.9 to 5.1 publishes but 5.1 to 5.4 does not.
                        int wholeProgression = (int)mission.m_progression;
                        // Distance grows by frame time scaled by the current speed and distance
                        // coefficients.
                        mission.m_progression += Time.deltaTime * GameController.SpeedCoef * GameController.CoefDistance;

                        if ((int)mission.m_progression != wholeProgression)
                        {
                            NotificationSystem.Publish(new MissionUpdateEvent(mission, false));
                        }
                    }
                    else
                    {
                        CheckMissionSuccess(mission);
                    }
                }
            }

            if (mission.Data.m_goal == MissionGoal.Score &&
            GameController.Started &&
            !GameController.IsPaused &&
            !GameController.IsResuming &&
            !GameController.IsGameOver)
            {
                if (!mission.Data.m_conditionSkin || GameController.Skin.m_id == mission.m_conditionSkin)
                {
                    if (mission.m_progression < mission.Data.m_goalValue)
                    {
                        int wholeProgression = (int)mission.m_progression;
                        // Score progress mirrors the game's current score instead of adding to it.
                        mission.m_progression = GameController.Score;
                        if ((int)mission.m_progression != wholeProgression)
                        {
                            NotificationSystem.Publish(new MissionUpdateEvent(mission, false));
                        }
                    }
                    else
                    {
                        CheckMissionSuccess(mission);
                    }
                }
            }
        }

        // A pending positive timestamp at or before now triggers the next mission draw.
        if (Game.User.m_nextMissionTimestamp > 0 && Game.User.m_nextMissionTimestamp.CompareTo(Utils.Timestamp())
            <= 0)
        {
            NextMissionTimerExpired();
        }
    }
    /// <summary>
    /// Pays out and clears the mission, then RefreshMission arms the next-mission wait.
    /// </summary>
    public static void Claim(Mission p_mission)
    {
        LastReward = p_mission.m_reward;
        Game.User.AddCurrency(LastReward);

        Game.User.m_mission = null;

        MissionSystem.RefreshMission();
    }

    public void HandleEvent(CollectEvent p_event)
    {
        Mission mission = Game.User.MissionCurrent;
        if (mission != null && mission.Data != null && mission.Data.m_goal == MissionGoal.Collect)
        {
            if (!mission.Data.m_conditionSkin || GameController.Skin.m_id == mission.m_conditionSkin)
            {
                // Each collect event adds one unit.
                ProgressMission(mission, mission.m_progression + 1);
            }
        }
    }

    public void HandleEvent(DodgeEvent p_event)
    {
        Mission mission = Game.User.MissionCurrent;
        if (mission != null && mission.Data != null)
        {
            // m_bug true counts toward bug goals and false toward spike goals.
            if ((mission.Data.m_goal == MissionGoal.DodgeBugs && p_event.m_bug) ||
                (mission.Data.m_goal == MissionGoal.DodgeSpike && !p_event.m_bug))
            {
                if (!mission.Data.m_conditionSkin || GameController.Skin.m_id == mission.m_conditionSkin)
                {
                    ProgressMission(mission, mission.m_progression + 1);
                }
            }
        }
    }

    public void HandleEvent(DestroyEvent p_event)
    {
        Mission mission = Game.User.MissionCurrent;
        if (mission != null && mission.Data != null)
        {
            // m_bug true counts toward bug goals and false toward spike goals.
            if ((mission.Data.m_goal == MissionGoal.DestroyBugs && p_event.m_bug) || 
                (mission.Data.m_goal == MissionGoal.DestroySpike && !p_event.m_bug))
            {
                if (!mission.Data.m_conditionSkin || GameController.Skin.m_id == mission.m_conditionSkin)
                {
                    ProgressMission(mission, mission.m_progression + 1);
                }
            }
        }
    }
}
