/*
 * Drives the game through the SceneTest helpers to check its service hooks: sharing, leaderboard,
 * forced ads, store restores and purchases, gift reminders and analytics. Most checks wrap actions
 * in Output and search the console lines the game prints. Others read User fields or
 * GameController statics afterwards. A nested fake platform records score reports and leaderboard
 * opens, so the signed-in path can be tested. xUnit builds a new instance per test, so the base
 * constructor resets engine, files and services before each one, and values set here last only for
 * that test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Obdevel;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests {
    public class ServiceTest : SceneTest {
        // A signed-in player's platform, for what the stand-in never allows.
        class Platform : ISocialPlatform, ILocalUser {
            /// <summary>
            /// Settable so a test can sign the player in mid-run, since Authenticate never calls
            /// back.
            /// </summary>
            public bool authenticated { get; set; }
            /// <summary>
            /// -1 means no score was reported; ReportScore overwrites it and ignores the callback.
            /// </summary>
            public long m_reported = -1;
            public bool m_shown;
            public ILocalUser localUser => this;
            public void Authenticate(Action<bool> p_callback) { }
            public void ReportScore(long p_score, string p_board, Action<bool> p_callback) { m_reported = p_score; }
            public void ShowLeaderboardUI() { m_shown = true; }
        }

        [Fact]
        public void ShareScorePrintsTheScoreLeavesAPngAndCountsOnce() {
            Launch();
            PlayToGameOver();
            // The preview's appearance ends first.
            Engine.Run(2f);
            // Two clicks in one capture, yet the share count must end at 1, so a repeated share on
            // the same screen is not counted again.
            string output = Output(() => { Click("ShareScore"); Click("ShareScore"); });

            Assert.Contains("Share: I scored " + GameController.Score, output);
            Assert.True(File.Exists(ScreenshotSystem.FilePath()));
            Assert.Equal(1, User.m_shareCount);
        }

        [Fact]
        public void LeaderboardOpensAndScoresReportOnlyWhenSignedIn() {
            Launch();
            // The default platform starts signed out; the fake only replaces it after this check.
            Assert.False(Social.localUser.authenticated);
            var platform = new Platform();
            Social.Active = platform;
            PlayToGameOver();
            Click("Replay");
            Engine.Run(2f);
            // Signed out, the click must neither open the board nor report a score.
            Click("Leaderboard");
            Assert.Equal(-1, platform.m_reported);
            Assert.False(platform.m_shown);

            // Once signed in, the next click opens the board and the following game over reports
            // that game's score.
            platform.authenticated = true;
            Click("Leaderboard");
            PlayToGameOver();
            Assert.True(platform.m_shown);
            Assert.Equal(GameController.Score, platform.m_reported);
        }

        [Fact]
        public void ForcedAdShowsAtTheFourthGameOver() {
            Launch();
            // Set one below the threshold, so this game over raises it to the fourth game and
            // plays the ad.
            User.m_forcedAd = 3;
            string output = Output(PlayToGameOver);

            Assert.Contains("Ad: video", output);
            Assert.Contains("Analytics: ForcedAd Complete=1", output);
            Assert.Equal(1, User.m_forcedAdCounter);
        }

        [Fact]
        public void ForcedAdNeedsFourGamesNoPurchaseAndAReadyAd() {
            Launch();
            User.m_forcedAd = 2;
            Assert.DoesNotContain("Ad: ", Output(PlayToGameOver));

            Reload();
            // A single purchase is enough to hold back the ad on this game.
            User.m_purchaseCount = 1;
            Assert.DoesNotContain("Ad: ", Output(PlayToGameOver));

            Reload();
            User.m_purchaseCount = 0;
            Advertisement.ready = false;
            PlayToGameOver();
            // Neither the flag nor the counter moved, so no ad ran while the ad was not ready.
            Assert.False(GameController.DisplayForcedAd);
            Assert.Equal(0, User.m_forcedAdCounter);
            // Three game overs starting from 2 leave 5, so the counter rises on every game even
            // when a purchase or an unready ad blocks the ad.
            Assert.Equal(5, User.m_forcedAd);
        }

        [Fact]
        public void RestoreAndBuyGrantPaidNoadsAndNewSkinIds() {
            Launch();
            User.m_gameCounter = 1;
            // Set before Reload so the reloaded SceneGame reads it in Start.
            Reload();
            BillingStore.MarkPaid("noads");
            BillingStore.MarkPaid("1");
            Click("RestorePurchases");
            // An owned skin changes nothing.
            Assert.Equal(1, User.m_purchaseCount);

            // Marked paid and selected before the collection opens, so Buy completes for skin 46
            // and counts a second purchase.
            BillingStore.MarkPaid("46");
            User.m_skinSelected = 46;
            Click("Collection");
            // The 2-second run stays inside the capture so the unlock popup's printed name is
            // caught.
            string output = Output(() => { Click("Buy"); Engine.Run(2f); });

            Assert.Equal(2, User.m_purchaseCount);
            Assert.Contains(46, User.m_skins);
            Assert.Contains("Analytics: NewSkin Skin=Skin46 Type=Pay", output);
            Assert.Contains("UnlockedSkin: Lucky", output);
        }

        [Fact]
        public void PauseSchedulesTheGiftReminderAndResumeCancelsIt() {
            Launch();
            // A gift due in an hour counts as pending, so the pause schedules reminder #1 with the
            // gift text.
            User.m_nextGiftTimestamp = Utils.Timestamp() + 3600;
            string output = Output(() => Engine.ApplicationPause(true));
            Assert.Contains("Notification scheduled #1 in ", output);
            Assert.Contains("Your gift is ready!", output);

            Assert.Contains("Notification cancelled #1", Output(() => Engine.ApplicationPause(false)));
        }

        [Fact]
        public void ReminderOnlyForAPendingGiftAndRestartAfterTenMinutes() {
            Launch();
            // With no gift timestamp set in this test, the pause prints no schedule line.
            Assert.DoesNotContain("scheduled", Output(() => Engine.ApplicationPause(true)));

            // The pause time is private, so reflection rewrites it on the singleton to fake time
            // spent in the background.
            FieldInfo stamp = typeof(LocalNotificationSystem).GetField("_timeStamp", BindingFlags.Instance | BindingFlags.NonPublic);
            var controller = UnityEngine.Object.FindObjectOfType<GameController>();
            // Exactly 600 seconds back: the resume keeps the same GameController alive.
            stamp.SetValue(LocalNotificationSystem._instance, Utils.Timestamp() - 600);
            Engine.ApplicationPause(false);
            Engine.Frame();
            Assert.False(controller == null);

            Engine.ApplicationPause(true);
            // 601 seconds back: the resume reloads the scene, so the old controller compares equal
            // to null once destroyed, while a new one exists.
            stamp.SetValue(LocalNotificationSystem._instance, Utils.Timestamp() - 601);
            Engine.ApplicationPause(false);
            Engine.Frame();
            Assert.True(controller == null);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameController>());
        }

        [Fact]
        public void AnalyticsPrintsGameEventsAcrossSceneLoadsWithTheMissionsGameCount() {
            Launch();
            // Collect 5 coins in total.
            User.m_mission = new Mission(Obdevel.Game.Data.m_missions[0]);
            string first = Output(PlayToGameOver);
            Reload();
            // Four of five already done, so one CollectEvent completes the mission during the
            // second game.
            User.m_mission.m_progression = 4;
            string second = Output(() => {
                Tap();
                NotificationSystem.Publish(new CollectEvent());
            });

            // The mission game count is 0 at the first start and 1 after that game over; success
            // then reports 2, counting the game in progress.
            Assert.Contains("Analytics: GameStart MissionName=Mission 16 MissionGameCount=0", first);
            Assert.Contains("Analytics: GameOver Timer=", first);
            Assert.Contains("Analytics: GameStart MissionName=Mission 16 MissionGameCount=1", second);
            Assert.Contains("Analytics: MissionSuccess MissionGameCount=2 MissionName=Mission 16", second);
        }
    }
}
