/*
 * Checks missions end to end: the three starter missions, the dealt stack by tier, how each goal
 * counts events or time, skin conditions, per-run progress, timers, and claiming with the wait
 * before the next mission. The helpers read the current progress and deal a mission by name from
 * Game.Data straight into User.m_mission, so one goal can be checked at a time without going
 * through the schedule. Setting m_minigameCount to 1 and relaunching is what lets the refresh
 * schedule missions, as the first tests show.
 */
using System.Linq;
using Obdevel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    public class MissionTest : SceneTest {
        /// <summary>
        /// Raw progression of the mission in User.m_mission, in the goal's own unit: coins,
        /// seconds, distance or score.
        /// </summary>
        static float Progress => User.m_mission.m_progression;

        /// <summary>
        /// List.Find gives null when no mission has that name.
        /// </summary>
        static MissionData Data(string p_name) {
            return Obdevel.Game.Data.m_missions.Find(m => m.m_name == p_name);
        }

        static void Deal(string p_name) {
            // Replaces the current mission with a new Mission on that data, without touching the
            // stack or the next-mission timestamp.
            User.m_mission = new Mission(Data(p_name));
        }

        [Fact]
        public void FirstMissionIsWonInARunAndClaimedForItsReward() {
            Launch();
            User.m_minigameCount = 1;
            Relaunch();
            Assert.Equal("Collect 5 coins in total", Shown("Mission"));
            // Claim stays disabled until the mission succeeds and the run is over.
            Assert.False(GameObject.Find("Claim").GetComponent<Button>().interactable);

            Tap();
            Assert.Equal("Collect 5 coins in total", Shown("Info"));
            for(int i = 0; i < 5; i++) {
                // Five collect events meet the five-coin goal of the first mission: 5/5, success,
                // and the success icon.
                NotificationSystem.Publish(new CollectEvent());
            }
            Assert.Equal("5/5", Shown("MissionCount"));
            Assert.True(User.MissionCurrent.Success);
            Assert.NotNull(GameObject.Find("IconSuccess"));

            // The claim button shows on the game-over screen.
            PlayToGameOver();
            int currency = User.m_currency;
            Assert.True(GameObject.Find("Claim").GetComponent<Button>().interactable);
            Click("Claim");
            // Claiming pays the first mission's reward of 20.
            Assert.Equal(currency + 20, User.m_currency);
            // Below three completions there is no wait: the second starter comes at once.
            Assert.Equal("Mission 07", User.MissionCurrent.m_name);
        }

        [Fact]
        public void StartersComeInOrderThenTheStackIsDealtByTierAndBestScore() {
            Launch();
            User.m_minigameCount = 1;
            Relaunch();
            // Each starter is completed and claimed by hand, then the timer expiry is forced so
            // the next is dealt, which checks the order 16, 07, 01.
            foreach(string name in new[] { "Mission 16", "Mission 07", "Mission 01" }) {
                Assert.Equal(name, User.MissionCurrent.m_name);
                User.m_missionCount++;
                User.MissionCurrent.Success = true;
                MissionSystem.Claim(User.MissionCurrent);
                MissionSystem.NextMissionTimerExpired();
            }
            // Five normal slots, two hard and an expert; hard needs 300 best score and expert 600,
            // below that a slot falls back one tier.
            var expected = new[] { (0, "11111112"), (300, "11111222"), (600, "11111223") };
            foreach(var (best, tiers) in expected) {
                User.m_bestScore = best;
                // Cleared first so NewMissionStack fills eight fresh entries for each best score.
                User.m_missionStack.Clear();
                MissionSystem.NewMissionStack();
                Assert.Equal(tiers, string.Concat(User.m_missionStack.ConvertAll(m => m.m_difficulty)));
                // Distinct checks that no entry repeats within one stack.
                Assert.Equal(8, User.m_missionStack.Distinct().Count());
            }
        }

        [Fact]
        public void EventGoalsCountOnlyTheirOwnKind() {
            Launch();
            // Each case pairs the event a goal counts with a near miss of another kind or flag;
            // after both are published the progress must be exactly 1.
            var cases = new (string, object, object)[] {
                ("Mission 16", new CollectEvent(), new DodgeEvent(false)),
                ("Mission 07", new DodgeEvent(false), new DodgeEvent(true)),
                ("Mission 04", new DodgeEvent(true), new DodgeEvent(false)),
                ("Mission 06", new DestroyEvent(Vector3.zero, false, false), new DestroyEvent(Vector3.zero, false, true)),
                ("Mission 08", new DestroyEvent(Vector3.zero, false, true), new DestroyEvent(Vector3.zero, false, false)),
            };
            foreach(var (name, counted, other) in cases) {
                Deal(name);
                NotificationSystem.Publish(counted);
                NotificationSystem.Publish(other);
                Assert.Equal(1f, Progress);
            }
            // The last case, Mission 08, shows 1 of a goal of 10.
            Assert.Equal("1/10", Shown("MissionCount"));
        }

        [Fact]
        public void TimeGoalsGrowOnlyDuringTheRun() {
            Launch();
            Deal("Mission 03");
            // Before the first tap no run is on, so a second of time adds nothing.
            Engine.Run(1f);
            Assert.Equal(0f, Progress);
            // Tap(1.1f) starts the run and lets 1.1 s pass, so the survive goal holds between 1
            // and 1.1 and the timer reads 29s.
            Tap(1.1f);
            // Survive counts seconds, Travel the distance (speed 1.5 x 10 a second), Score the score.
            Assert.InRange(Progress, 1f, 1.1f);
            Assert.Equal("29s", Shown("MissionTimer"));
            Deal("Mission 02");
            Engine.Run(1f);
            // Travel: 1 s at speed 1.5 times 10 a second gives 15, with half a unit of margin
            // either way.
            Assert.InRange(Progress, 14.5f, 15.5f);
            Deal("Mission 01");
            Engine.Run(1f);
            // The score goal follows GameController.Score, compared after truncating progress to
            // int.
            Assert.Equal(GameController.Score, (int)Progress);
            Engine.Run(2f);
            // Two more seconds take the score past the goal, which succeeds and counts one
            // completion.
            Assert.True(User.m_mission.Success);
            Assert.Equal(1, User.m_missionCount);
        }

        [Fact]
        public void SkinConditionCountsOnlyWithThatSkin() {
            Launch();
            User.m_skins.Add(2);
            Deal("Mission 11");
            int skin = GameController.Skin.m_id;
            // The condition is set to a skin other than the one in play, 2 when skin 1 is on and 1
            // otherwise, so the coin must not count.
            User.m_mission.m_conditionSkin = skin == 1 ? 2 : 1;
            NotificationSystem.Publish(new CollectEvent());
            Assert.Equal(0f, Progress);
            User.m_mission.m_conditionSkin = skin;
            NotificationSystem.Publish(new CollectEvent());
            Assert.Equal(1f, Progress);
            // The description names the current skin.
            Assert.Equal("Collect 15 coins in one run with the " + GameController.Skin.m_name + " snail", User.m_mission.Description);
        }

        [Fact]
        public void SessionProgressRestartsEachRunOtherProgressStays() {
            Launch();
            Deal("Mission 07");
            // Mission 07 is a one-run goal, so the tap that starts the run resets its 3 to 0,
            // while Mission 16, a total, keeps 3.
            User.m_mission.m_progression = 3;
            Tap();
            Assert.Equal(0f, Progress);
            // The info bar reminds the mission at the start of the run.
            Assert.Equal("Dodge 5 spikes in one run", Shown("Info"));

            // Reload returns to the menu so the next tap starts a fresh run.
            Reload();
            Deal("Mission 16");
            User.m_mission.m_progression = 3;
            Tap();
            Assert.Equal(3f, Progress);
        }

        [Fact]
        public void TimedMissionFailsWhenTimeRunsOutAndSucceedsWithinIt() {
            Launch();
            // Set before Deal so the new mission starts from a 2 s timer.
            Data("Mission 05").m_timer = 2;
            Deal("Mission 05");
            Tap();
            NotificationSystem.Publish(new CollectEvent());
            Engine.Run(0.5f);
            Assert.Equal("2s", Shown("MissionTimer"));
            // At 2.5 s the time is up with 1 of 5 coins, so the mission fails, the timer popup
            // goes, and a later coin still adds to progress.
            Engine.Run(2f);
            Assert.True(User.m_mission.Failed);
            Assert.Equal("Collect 5 coins in 2 seconds", Shown("Info"));
            Assert.NotNull(GameObject.Find("IconFail"));
            Assert.Null(GameObject.Find("TimerPopup"));
            NotificationSystem.Publish(new CollectEvent());
            Assert.Equal(1f, Progress);

            // The next run starts it again, and five coins in time win it.
            Reload();
            Tap();
            Assert.False(User.m_mission.Failed);
            Assert.Equal(0f, Progress);
            for(int i = 0; i < 5; i++) {
                NotificationSystem.Publish(new CollectEvent());
            }
            // Running past the 2 s after winning leaves it a success and not failed.
            Engine.Run(2.5f);
            Assert.True(User.m_mission.Success);
            Assert.False(User.m_mission.Failed);
            Assert.Equal(1, User.m_missionCount);
        }

        [Fact]
        public void ClaimPaysThenTheNextMissionWaitsAndAnAdSkipsTheWait() {
            Launch();
            // Before the minigame, no mission is scheduled.
            Assert.Null(User.MissionCurrent);
            Assert.Equal(-1, User.m_nextMissionTimestamp);

            User.m_minigameCount = 1;
            // Three completions already made, so this claim starts the wait instead of dealing the
            // next starter.
            User.m_missionCount = 3;
            Deal("Mission 06");
            User.m_mission.Success = true;
            Reload();
            Click("Claim");
            // Mission 06 pays 25, counted from 0.
            Assert.Equal(25, User.m_currency);
            Assert.Null(User.MissionCurrent);
            // The wait shows three hours; the pattern also accepts a display that has already
            // ticked a few seconds.
            Assert.Matches("Next mission in (3:00:00|2:59:5)", Shown("NextMissionTime"));

            // Skipping by ad deals a mission at once, clears the timestamp to -1 and counts the
            // ad.
            Click("SkipWait");
            Assert.NotNull(User.MissionCurrent);
            Assert.Equal(-1, User.m_nextMissionTimestamp);
            Assert.Equal(1, User.m_adWatchCount);

            // A wait long past deals one mission and ends the wait.
            User.m_mission = null;
            int stack = User.m_missionStack.Count;
            // A timestamp 30000 before now lies past the wait, so the next frame deals one mission
            // from the stack.
            User.m_nextMissionTimestamp = Utils.Timestamp() - 30000;
            Engine.Frame();
            Assert.NotNull(User.MissionCurrent);
            Assert.Equal(stack - 1, User.m_missionStack.Count);
            Assert.Equal(-1, User.m_nextMissionTimestamp);
        }
    }
}
