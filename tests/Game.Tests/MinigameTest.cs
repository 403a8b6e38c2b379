using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class MinigameTest : SceneTest {
        // Records the skin announced to the rest of the game.
        public class Seen {
            public NewSkinEvent m_event;
            public void HandleEvent(NewSkinEvent p_event) { m_event = p_event; }
        }

        // SceneGame again, so the menu sees the currency and skins at its Start.
        private static void ReloadWith(int p_currency, params int[] p_skins) {
            User.m_currency = p_currency;
            User.m_skins.AddRange(p_skins);
            Reload();
        }

        // From the menu with 150 and skin 5 the only minigame skin left (and the given skins owned):
        // opens the minigame, holds the skin at x, taps and waits for the way back.
        private static Seen PlayWithSkinAt(float p_x, params int[] p_skins) {
            Launch();
            ReloadWith(150, 2, 3, 4);
            User.m_skins.AddRange(p_skins);
            var seen = new Seen();
            NotificationSystem.Subscribe(seen);
            Click("Minigame");
            Engine.Run(0.9f);
            // Only skins not owned cross: skin 5 alone.
            MinigameSkin skin = Assert.Single(Object.FindObjectsOfType<MinigameSkin>());
            Assert.Equal(5, skin.m_setting.m_id);
            skin.enabled = false;
            skin.transform.position = new Vector3(p_x, skin.transform.position.y, 0f);

            Tap(3f);

            Assert.Equal(50, User.m_currency);
            Assert.Equal(1, User.m_minigameCount);
            Assert.Null(Object.FindObjectOfType<MinigameSystem>());
            Assert.NotNull(Object.FindObjectOfType<MenuController>());
            return seen;
        }

        [Fact]
        public void MinigameCatchesTheSkinUnderTheHookAndGoesBack() {
            Seen seen = PlayWithSkinAt(0.5f);
            Assert.Contains(5, User.m_skins);
            Assert.Equal(5, User.m_newSkin);
            Assert.Equal(5, seen.m_event.m_id);
            Assert.Equal(SkinUnlockType.Minigame, seen.m_event.m_type);
            Assert.Equal(0, User.m_minigameFailCount);
        }

        [Fact]
        public void ASkinAwayFromTheHookIsAMiss() {
            Seen seen = PlayWithSkinAt(1.5f);
            Assert.DoesNotContain(5, User.m_skins);
            Assert.Null(seen.m_event);
            Assert.Equal(1, User.m_minigameFailCount);
        }

        [Fact]
        public void Skin46DoublesTheCatchDistance() {
            PlayWithSkinAt(1.5f, (int)SpecialSkin.DoubleMinigame);
            Assert.Contains(5, User.m_skins);
        }

        [Fact]
        public void TheMinigameButtonNeedsASkinLeftAndThePrice() {
            Launch();
            ReloadWith(99);
            Assert.Null(GameObject.Find("Minigame"));
            // A currency update in the menu shows the button and lets it open the minigame.
            Click("AddCurrency");
            Click("Minigame");
            Engine.Run(1.2f);
            Assert.NotNull(Object.FindObjectOfType<MinigameSystem>());
            ReloadWith(100, 2, 3, 4);
            Assert.NotNull(GameObject.Find("Minigame"));
            ReloadWith(100, 5);
            Assert.Null(GameObject.Find("Minigame"));
        }
    }
}
