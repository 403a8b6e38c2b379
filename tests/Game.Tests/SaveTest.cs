/*
 * Checks that pausing writes a save whose text lacks the plain field name, and that a fresh launch
 * still recovers the currency after that file is deleted.
 */
using System.IO;
using Obdevel;
using Xunit;

namespace Game.Tests {
    public class SaveTest : SceneTest {
        [Fact]
        public void PauseSavesEncryptedAndTheKeychainRestoresALostFile() {
            Launch();
            User.m_currency = 321;
            UnityEngine.Engine.ApplicationPause(true);
            Assert.DoesNotContain("m_currency", File.ReadAllText(UserData.Path));

            File.Delete(UserData.Path);
            UnityEngine.Engine.Reset();
            Launch();
            Assert.Equal(321, User.m_currency);
        }
    }
}
