using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class LaunchTest : SceneTest {
        // The English texts on the menu: InterfaceTest.LabelsShowTheEnglishTexts...
        [Fact]
        public void LaunchLoadsTheSaveMissionsMenuAndMusic() {
            Launch();
            User.m_currency = 42;
            User.m_minigameCount = 1;
            Relaunch();

            Assert.Equal(42, User.m_currency);
            // Once a minigame was played, the refresh schedules the first mission and it is dealt.
            Assert.Equal("Mission 16", User.MissionCurrent.Data.m_name);
            Assert.True(Object.FindObjectOfType<MenuController>().isActiveAndEnabled);
            Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        }
    }
}
