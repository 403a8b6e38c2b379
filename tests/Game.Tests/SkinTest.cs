/*
 * Checks the skin collection screen, milestone unlock popups and weighted random skin draws. The
 * tests steer the scene with clicks and with horizontal drags on the HorizontalScrollSnap. Each
 * Swipe moves one page from the opening page. Page 0 is the random-skin page, and page n shows
 * entry n-1 of the skin data, which is how a test reaches a given skin. Assertions read User
 * fields, captured console output and on-screen texts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class SkinTest : SceneTest {
        // The host's "swipe left", p_pages times.
        static void Swipe(int p_pages) {
            for(int i = 0; i < p_pages; i++) {
                // Each drag moves half the screen width to the left, followed by 0.1 s for the
                // snap to settle on the next page.
                Engine.Drag(UnityEngine.Object.FindObjectOfType<HorizontalScrollSnap>().gameObject, new Vector2(-Screen.width / 2f, 0f));
                Engine.Run(0.1f);
            }
        }

        [Fact]
        public void CollectionSelectsAnOwnedSkinForTheNextRun() {
            Launch();
            // Owning skin 6 makes its page offer Play instead of a lock.
            User.m_skins.Add(6);
            Click("Collection");
            Swipe(6);
            Click("Play");
            Engine.Run(2f);

            // Both the saved selection and the running game's skin must be 6.
            Assert.Equal(6, User.m_skinSelected);
            Assert.Equal(6, GameController.Skin.m_id);
        }

        [Fact]
        public void CollectionMapsPagesToSkinsAndLocksByAvailability() {
            Launch();
            Click("Collection");
            var collection = UnityEngine.Object.FindObjectOfType<Collection>();
            // Seven panels in a fixed order; the names of the active ones are joined in this order
            // and compared per page.
            GameObject[] panels = { collection.m_random, collection.m_play, collection.m_locked, collection.m_lockedFacebook, collection.m_lockedGame, collection.m_lockedPay, collection.m_lockedPayCurrency };
            var expected = new System.Collections.Generic.Dictionary<int, string> {
                { 0, "RandomSkin Play" }, { 1, "Play" }, { 2, "LockedPay" }, { 6, "LockedPay LockedPayCurrency" }, { 7, "LockedGame" },
                { 8, "LockedGame" }, { 9, "LockedFacebook" }, { 10, "Locked" }, { 18, "LockedPay" }, { 19, "LockedPay LockedPayCurrency" } };
            // Twenty pages: page 0 holds the random skin and pages 1 to 19 show data entries 0 to
            // 18.
            for(int page = 0; page < 20; page++) {
                if(page > 0) {
                    Assert.Equal(Obdevel.Game.Data.m_skins[page - 1].m_name, collection.m_display.m_name.text);
                }
                if(expected.ContainsKey(page)) {
                    Assert.Equal(expected[page], string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name)));
                }
                Swipe(1);
            }
            Assert.Equal("800", collection.m_lockedCurrencyPrice.text);
        }

        [Fact]
        public void CollectionPagesShareBuyUnpaidAndUnlockPromoted() {
            Launch();
            Click("Collection");
            Swipe(1);
            // Page 1 is Garden; sharing it prints its name, leaves a screenshot and counts one
            // share.
            string output = Output(() => Click("ShareSkin"));
            Assert.Contains("Share: Look at my new snail: Garden!", output);
            Assert.True(File.Exists(ScreenshotSystem.FilePath()));
            Assert.Equal(1, User.m_shareCount);

            Swipe(1);
            output = Output(() => Click("Buy"));
            // Page 2 is a paid skin with no paid mark, so Buy prints the unpaid line and grants
            // nothing.
            Assert.Contains("Billing: 2 unpaid", output);
            Assert.DoesNotContain(2, User.m_skins);

            // Five more swipes from page 2 reach page 7, the LockedGame page, whose Unlock prints
            // the promoted game's address and grants skin 7.
            Swipe(5);
            output = Output(() => Click("Unlock"));
            Assert.Contains("https://example.com/promoted-game", output);
            Assert.Contains(7, User.m_skins);
        }

        [Fact]
        public void PayCurrencyNeedsTheBalanceThenChargesAndGrantsOnReload() {
            Launch();
            // 249 is one below the 250 price, so the click leaves the balance and the unlock queue
            // untouched.
            User.m_currency = 249;
            Click("Collection");
            Swipe(6);
            Click("BuyWithCurrency");
            Assert.Equal(249, User.m_currency);
            Assert.Empty(User.m_animationSkinUnlocked);

            User.m_currency = 250;
            Click("BuyWithCurrency");
            Engine.Run(2f);
            // Exactly 250 drops the balance to 0; the 2 s run lets the popup show Honey.
            Assert.Equal(0, User.m_currency);
            Assert.Contains(6, User.m_skins);
            Assert.Equal("Honey", Shown("UnlockedSkin"));
        }

        [Fact]
        public void MilestoneShowsItsSkinPopupToSelect() {
            Launch();
            // Five shares meet the Sharer milestone; Reload makes SceneGame's Start check the
            // counters.
            User.m_shareCount = 5;
            Reload();

            Assert.Equal("Sharer", Shown("UnlockedSkin"));
            Click("Select");
            Assert.Equal(33, User.m_skinSelected);
            Assert.Contains(33, User.m_skins);
        }

        [Fact]
        public void MilestonesQueueEachSkinOnceAndShowOnePopupAtATime() {
            Launch();
            // Sets every milestone counter p_less below its threshold and reloads: 1 below unlocks
            // nothing, 0 reaches all of them.
            void Counters(int p_less) {
                User.m_minigameFailCount = 5 - p_less;
                User.m_adWatchCount = 50 - p_less;
                User.m_shareCount = 5 - p_less;
                User.m_playTime = 3000 - p_less;
                User.m_currencyCount = 20000 - p_less;
                User.m_deadCount = 200 - p_less;
                User.m_giftCounter = 20 - p_less;
                User.m_missionCount = 30 - p_less;
                Reload();
            }
            Counters(1);
            Assert.Empty(User.m_animationSkinUnlocked);
            Assert.Null(GameObject.Find("SkinUnlocked(Clone)"));

            // Already owned, so reaching its milestone must not queue it.
            User.m_skins.Add(35);
            Counters(0);
            // 36 shows; the rest wait in milestone order, the owned 35 left out.
            Assert.Equal(new[] { 39, 33, 40, 37, 34, 38 }, User.m_animationSkinUnlocked);
            // Only one popup exists even though seven skins were unlocked.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<SkinSelection>());
            Assert.Equal("Stubborn", Shown("UnlockedSkin"));

            // Closing shows the head of the queue, Viewer (39), and removes it from the list.
            Click("Close");
            Assert.Equal("Viewer", Shown("UnlockedSkin"));
            // The second popup covers the menu as the first did.
            Assert.Null(GameObject.Find("TouchArea"));
            Assert.True(Camera.main.GetComponent<BlurBrightness>().enabled);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<SkinSelection>());
            Assert.Equal(new[] { 33, 40, 37, 34, 38 }, User.m_animationSkinUnlocked);
        }

        [Fact]
        public void RandomSkinDrawsByWeightFromTheChosenPool() {
            Launch();
            User.m_skins.Add(6);
            // Owned: Garden (minigame, 25) and Honey (10).
            int garden = Enumerable.Range(0, 3500).Count(i => RandomSkin.GetRandom(false, false).m_id == 1);
            Assert.InRange(garden, 2300, 2700);

            // With the first flag set, no draw is a skin the user owns.
            Assert.All(Enumerable.Range(0, 200), i => Assert.DoesNotContain(RandomSkin.GetRandom(true, false).m_id, User.m_skins));
            // With both flags set and the list holding 2, every draw lands on ids 3 to 5.
            Assert.All(Enumerable.Range(0, 200), i => Assert.InRange(RandomSkin.GetRandom(true, true, new() { 2 }).m_id, 3, 5));
            // An empty pool gives the first skin.
            Assert.Equal(1, RandomSkin.GetRandom(false, true, new() { 1 }).m_id);
        }
    }
}
