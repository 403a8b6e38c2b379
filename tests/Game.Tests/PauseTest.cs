/*
 * Checks pausing and the resume countdown during a run: Pause freezes the score under the blur,
 * Resume counts 3, 2, 1 with Time.timeScale and the level timeline speed at 0, then play goes on.
 * It also checks that a pause during the countdown holds it and that a scene load during it gives
 * timeScale back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    public class PauseTest : SceneTest {
        [Fact]
        public void PauseStopsPlayThenResumeCountsDownAtTimeScaleZeroAndPlaysOn() {
            Launch();
            Tap(1f);
            Click("Pause");
            int score = GameController.Score;
            Engine.Run(1f);
            Assert.Equal("Paused", Shown("Paused"));
            Assert.True(Camera.main.GetComponent<BlurBrightness>().enabled);
            Assert.Equal(score, GameController.Score);

            Click("Resume");
            var countdown = GameObject.Find("Countdown").GetComponent<Text>();
            var level = Object.FindObjectOfType<ObstacleController>().m_timeline["Level"];
            // Each step waits a real second while time stands still.
            foreach(string step in new[] { "3", "2", "1" }) {
                Assert.Equal(step, countdown.text);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(0f, level.speed);
                Assert.Equal(score, GameController.Score);
                // A little over a second, so each step has surely ended before the next check.
                Engine.Run(1.02f);
            }
            Assert.Equal(string.Empty, countdown.text);
            Assert.Null(GameObject.Find("Paused"));
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1f, level.speed);
            Engine.Run(1f);
            Assert.True(GameController.Score > score);

            // A pause in the middle of a countdown stops it: play waits for the next Resume.
            Click("Pause");
            Click("Resume");
            Engine.Run(1.02f);
            Click("Pause");
            score = GameController.Score;
            Engine.Run(3f);
            // Paused after one step, the countdown stays on 2 however long it waits, and the score
            // does not move.
            Assert.Equal("2", countdown.text);
            Assert.NotNull(GameObject.Find("Paused"));
            Assert.Equal(score, GameController.Score);
            Click("Resume");
            // 3.1 s covers all three steps of the new countdown.
            Engine.Run(3.1f);
            Assert.Equal(1f, Time.timeScale);

            // A scene load in the middle of a countdown gives time back.
            Click("Pause");
            Click("Resume");
            Reload();
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
