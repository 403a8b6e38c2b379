using System.IO;
using Obdevel;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class SaveTest : SceneTest {
        // A scene with just what saving needs: the Game object and the CryptoSystem with its key.
        private static void BuildSaveScene() {
            GameObject crypto = new GameObject("CryptoSystem");
            crypto.AddComponent<CryptoSystem>().m_keyLocal = "0123456789abcdef0123456789abcdef";
            GameObject game = new GameObject("Game");
            game.AddComponent<Obdevel.Game>().m_data = Resources.Load<GameData>("GameData");
        }

        [Fact]
        public void SaveThenLoadGivesBackTheProgress() {
            Engine.RegisterScene("Save", BuildSaveScene);
            Engine.LoadScene("Save");
            Obdevel.Game.User.m_currency = 321;
            Obdevel.Game.User.m_bestScore = 77;
            Obdevel.Game.User.m_skins.Add(45);
            Obdevel.Game.SaveUser();

            Obdevel.Game.User.m_currency = 0;
            Obdevel.Game.User.m_bestScore = 0;
            Obdevel.Game.LoadUser();

            Assert.Equal(321, Obdevel.Game.User.m_currency);
            Assert.Equal(77, Obdevel.Game.User.m_bestScore);
            Assert.Contains(45, Obdevel.Game.User.m_skins);
            string onDisk = File.ReadAllText(UserData.Path);
            Assert.DoesNotContain("m_currency", onDisk);
        }
    }
}
