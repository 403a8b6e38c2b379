using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    /// <summary>
    /// Base of every test: one temporary persistentDataPath for the process, and a clean stand-in
    /// with no save files before each test.
    /// </summary>
    public abstract class SceneTest {
        public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "snailgame-tests-" + Environment.ProcessId);

        static SceneTest() {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        }

        protected SceneTest() {
            Engine.Reset();
            foreach(string file in Directory.GetFiles(DataPath)) {
                File.Delete(file);
            }
            Engine.SetSeed(1);
        }

        // Starts the game as the host does: the scenes registered, SceneGame loaded, one frame.
        protected static void Launch() {
            Engine.RegisterScene("SceneGame", SceneGame.Build);
            Engine.RegisterScene("SceneMinigame", SceneMinigame.Build);
            Engine.LoadScene("SceneGame");
            Engine.Frame();
        }
    }
}
