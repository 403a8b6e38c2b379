using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class LaunchTest : SceneTest {
        [Fact]
        public void LaunchLoadsTheSaveMissionsStringsMenuAndMusic() {
            Launch();
            Obdevel.Game.User.m_currency = 42;
            Obdevel.Game.User.m_minigameCount = 1;
            Obdevel.Game.SaveUser();
            Engine.Reset();

            Launch();

            Assert.Equal(42, Obdevel.Game.User.m_currency);
            // Once a minigame was played, the refresh schedules the first mission and it is dealt.
            Assert.Equal("Mission 16", Obdevel.Game.User.MissionCurrent.Data.m_name);
            Assert.NotEqual("share.score", LanguageManager.GetStringForKey("share.score"));
            Assert.True(Object.FindObjectOfType<MenuController>().isActiveAndEnabled);
            Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        }
    }
}
