using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    public class PauseTest : SceneTest {
        // The host's "click NAME".
        internal static void Click(string p_name) {
            GameObject.Find(p_name).GetComponent<Button>().onClick.Invoke();
        }

        // Launches and runs for a moment.
        private static void StartRun() {
            Launch();
            Engine.PointerDown(GameObject.Find("TouchArea"));
            Engine.Run(1f);
        }

        [Fact]
        public void PauseShowsThePopupAndStopsTheScoreThenResumePlaysOn() {
            StartRun();
            Click("Pause");
            int score = GameController.Score;
            Engine.Run(1f);

            Assert.Equal("Paused", GameObject.Find("Paused").GetComponent<Text>().text);
            Assert.Equal(score, GameController.Score);

            Click("Resume");
            Engine.Run(3.5f);
            Assert.Null(GameObject.Find("Paused"));
            Assert.True(GameController.Score > score);
        }

        [Fact]
        public void ResumeCountsDownAtTimeScaleZeroThenPublishesGame() {
            StartRun();
            Click("Pause");
            Click("Resume");
            var countdown = GameObject.Find("Countdown").GetComponent<Text>();
            var level = Object.FindObjectOfType<ObstacleController>().m_timeline["Level"];
            int score = GameController.Score;

            // Each step waits a real second while time stands still.
            foreach(string step in new[] { "3", "2", "1" }) {
                Assert.Equal(step, countdown.text);
                Assert.Equal(0f, Time.timeScale);
                Assert.True(GameController.IsResuming);
                Assert.False(GameController.IsPaused);
                Assert.Equal(0f, level.speed);
                Engine.Run(1.02f);
            }
            Assert.Equal(string.Empty, countdown.text);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(GameController.IsResuming);
            Assert.Equal(1f, level.speed);
            Assert.Equal(score, GameController.Score);

            // A scene load in the middle of a countdown gives time back.
            Click("Pause");
            Click("Resume");
            Engine.LoadScene("SceneGame");
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
