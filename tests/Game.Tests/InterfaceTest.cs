/*
 * Checks the interface layer through scenes launched by the SceneTest base: localized labels, the
 * SceneSystem fade overlay and its callbacks, popups over the menu with the camera blur, and the
 * reset panel with its test buttons. Each test launches a scene, drives time with Engine.Run and
 * clicks named objects, then asserts on live objects and on the static User state. The waits given
 * to Engine.Run are chosen to land before, inside or after a fade, so they move with the fade
 * durations.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class InterfaceTest : SceneTest {
        [Fact]
        public void LabelsShowTheEnglishTextsAndAMissingKeyShowsItself() {
            Launch();
            Assert.Equal("Curve Runner", Shown("Title"));
            // A key with no text comes back as itself, and a null key gives the empty string
            // instead of throwing.
            Assert.Equal("no.such.key", LanguageManager.GetStringForKey("no.such.key"));
            Assert.Equal(string.Empty, LanguageManager.GetStringForKey(null));
        }

        [Fact]
        public void LocalizedTextKeepsItsKeyToRevertTo() {
            // Built as a scene holds it: localized on Awake.
            LocalizedText label = null;
            // The builder runs inside LoadScene, so the key is set before the component localizes
            // it, and the test sees the translated text right after the load.
            Engine.RegisterScene("Label", () => {
                label = new GameObject("Label").AddComponent<LocalizedText>();
                label.m_Localized = true;
                label.text = "menu.title";
            });
            Engine.LoadScene("Label");
            Assert.Equal("Curve Runner", label.text);
            // Localizing a second time must not lose the key: RevertKey still restores the key and
            // not the already translated text.
            label.Localize();
            label.RevertKey();
            Assert.Equal("menu.title", label.text);
        }

        [Fact]
        public void SplashAutoLoadsSceneGameThenTheOverlayFadesOut() {
            Launch("SceneSplash");
            var system = Object.FindObjectOfType<SceneSystem>();

            // At 0.95 s the splash has not handed over yet, so the overlay is inactive and no menu
            // exists.
            Engine.Run(0.95f);
            Assert.False(system.m_root.activeSelf);
            Assert.Null(Object.FindObjectOfType<MenuController>());
            // No fade has covered the screen yet, so the load comes at once, then the Out fade.
            Engine.Run(0.3f);
            Assert.NotNull(Object.FindObjectOfType<MenuController>());
            Assert.True(system.m_root.activeSelf);
            // Partway through the Out fade, alpha is strictly between 0 and 1.
            Assert.InRange(system.m_canvasGroup.alpha, 0.01f, 0.99f);
            Engine.Run(0.5f);
            // Half a second later the fade has ended: alpha is exactly 0 and the root is turned
            // off again.
            Assert.Equal(0f, system.m_canvasGroup.alpha);
            Assert.False(system.m_root.activeSelf);
        }

        [Fact]
        public void FadeCallsBackOnceAtItsEndAndARestartReplacesIt() {
            Launch();
            int first = 0, second = 0, transition = 0;
            SceneSystem.StartFade(FadeMode.Out, () => first++);
            Engine.Run(0.25f);
            // The second StartFade, 0.25 s into the first, replaces it, so only the second
            // callback ever runs, once, and at 0.65 s neither has fired.
            SceneSystem.StartFade(FadeMode.Out, () => second++);
            Engine.Run(0.4f);
            Assert.Equal(0, first + second);
            Engine.Run(1f);
            Assert.Equal(0, first);
            Assert.Equal(1, second);
            Assert.False(Object.FindObjectOfType<SceneSystem>().m_root.activeSelf);

            // While covering already, the transition comes at once.
            SceneSystem.StartFade(FadeMode.In);
            SceneSystem.StartFadeInOut(() => transition++);
            Assert.Equal(1, transition);
        }

        [Fact]
        public void PopupCoversTheMenuWithBlurUntilClosed() {
            Launch();
            // The blur component sits on the main camera and is enabled only while a popup is
            // open.
            var blur = Camera.main.GetComponent<BlurBrightness>();
            Click("Collection");
            Assert.NotNull(Object.FindObjectOfType<Collection>());
            Assert.Null(GameObject.Find("MenuPanel"));
            Assert.True(blur.enabled);

            Click("Close");
            Assert.Null(Object.FindObjectOfType<Collection>());
            Assert.NotNull(GameObject.Find("MenuPanel"));
            Assert.False(blur.enabled);
        }

        [Fact]
        public void BlurTurnsOtherCamerasOffAndBackOn() {
            Launch();
            // An extra camera shows that the blur switches off every camera but the main one.
            var other = new GameObject("UICamera").AddComponent<Camera>();
            BlurSystem.BlurScreen(BlurMode.Normal);
            Assert.False(other.enabled);
            Assert.True(Camera.main.enabled);

            // Asked again (a popup over a popup), or for another mode, it still knows which cameras
            // it turned off.
            BlurSystem.BlurScreen(BlurMode.Normal);
            BlurSystem.BlurScreen(BlurMode.Dark);
            // One BlurStop undoes three BlurScreen calls: the other camera is enabled again and
            // the blur component is off.
            BlurSystem.BlurStop();
            Assert.True(other.enabled);
            Assert.False(Camera.main.GetComponent<BlurBrightness>().enabled);
        }

        [Fact]
        public void ResetPanelResetsAddsCurrencyAndOpensTheMinigame() {
            // Through the splash, as the host starts, so the last fade has uncovered the menu.
            Launch("SceneSplash");
            // 1.6 s covers the splash, the load of SceneGame and the Out fade.
            Engine.Run(1.6f);
            User.m_currency = 70;
            User.m_gameCounter = 5;
            var menu = Object.FindObjectOfType<MenuController>();
            Click("ResetProgress");
            Click("Confirm");
            Assert.Equal(0, User.m_currency);

            // The old scene stays while the overlay covers it, then SceneGame comes again and the
            // overlay fades out.
            var fade = Object.FindObjectOfType<SceneSystem>();
            Engine.Run(0.3f);
            // Unity's == treats a destroyed object as null while the reference stays set, so
            // Assert.Null would not see the menu's destruction and == is used instead.
            Assert.False(menu == null);
            Assert.InRange(fade.m_canvasGroup.alpha, 0.01f, 0.99f);
            Engine.Run(0.5f);
            Assert.True(menu == null);
            Assert.NotNull(Object.FindObjectOfType<MenuController>());
            Assert.Equal(0, User.m_gameCounter);
            Engine.Run(0.5f);
            Assert.False(fade.m_root.activeSelf);

            // From 0 after the reset, AddCurrency leaves 5000, and the minigame info contains
            // m_priceMinigame minus 5000.
            Click("AddCurrency");
            Assert.Equal(5000, User.m_currency);
            Assert.Contains((Obdevel.Game.Data.m_priceMinigame - 5000).ToString(), Shown("MinigameInfo"));

            Click("TestMinigame");
            Engine.Run(1.2f);
            Assert.NotNull(Object.FindObjectOfType<MinigameSystem>());
        }
    }
}
