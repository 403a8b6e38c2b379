/*
 * Checks the running game: the run along the curve, side swaps, obstacles and the shield, dodges,
 * pickups, the bonus and its staged end, pattern picking, node recycling, environments and
 * screenshots. RunLog subscribes itself to NotificationSystem and records each event as a short
 * string, so tests can assert on the order events came in. Place spawns one obstacle from the pool
 * at a chosen distance ahead of the player, so a test sets up a collision exactly instead of
 * waiting for the random patterns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // Notes the run's events in order.
    public class RunLog {
        public List<string> m_seen = new List<string>();
        /// <summary>
        /// Subscribing in the constructor means a log sees only events published after it is made,
        /// which PassingAnObstacleIsADodge relies on by making it after the tap.
        /// </summary>
        public RunLog() { NotificationSystem.Subscribe(this); }
        public void HandleEvent(UpdateShieldEvent e) { m_seen.Add(e.m_removeShield ? "shield lost" : "shield back"); }
        public void HandleEvent(KillEvent e) { m_seen.Add("kill"); }
        public void HandleEvent(DodgeEvent e) { m_seen.Add(e.m_bug ? "dodge bug" : "dodge spike"); }
        public void HandleEvent(DestroyEvent e) { m_seen.Add(e.m_score ? "break scored" : "break"); }
        /// <summary>
        /// "will end True" means the warning came with between 0.9 and 1 s of bonus left, "end
        /// True" with under 0.1 s left, and "bonus off True" once the time reached 0.
        /// </summary>
        public void HandleEvent(BonusWillEndEvent e) { m_seen.Add("will end " + (PlayerController.BonusTime < 1f && PlayerController.BonusTime > 0.9f)); }
        public void HandleEvent(BonusEndEvent e) { m_seen.Add("end " + (PlayerController.BonusTime < 0.1f && PlayerController.BonusTime > 0f)); }
        public void HandleEvent(UpdateBonusEvent e) { m_seen.Add(e.m_enabled ? "bonus" : "bonus off " + (PlayerController.BonusTime <= 0f)); }
    }

    public class RunTest : SceneTest {
        static CurveFollower Player { get { return GameController.Player; } }

        // Lays one piece as ObstacleController does, p_ahead percent in front of the player, on its side unless p_other.
        static CurveObject Place(ObstacleType p_type, float p_ahead, bool p_other = false, int p_index = 2) {
            // m_obstacles is indexed by the type's value minus one, so type 1 takes the first
            // prefab.
            GameObject prefab = Object.FindObjectOfType<ObstacleController>().m_obstacles[(int)p_type - 1];
            var piece = PoolManager.SpawnObject(prefab).GetComponent<CurveObject>();
            // The player's side when p_other is false, the opposite side when it is true: a Left
            // player with p_other set gets Right.
            CurvePosType side = (Player.m_type == CurvePosType.Left) != p_other ? CurvePosType.Left : CurvePosType.Right;
            // Placed at the player's percent plus p_ahead on the player's curve; p_index goes
            // first to SetIndex and later tests read it back as Index.
            piece.SetIndex(p_index, 0, Player.m_percent + p_ahead, Player.m_controller, side);
            return piece;
        }

        /// <summary>
        /// True while the shield object on the skin animation is active.
        /// </summary>
        static bool Shielded { get { return Object.FindObjectOfType<SkinAnimation>().m_shield.activeSelf; } }

        [Fact]
        public void TapStartsTheRunAlongTheCurve() {
            Launch();
            var curve = Object.FindObjectOfType<CurveController>();
            Tap(2f);
            Assert.True(GameController.Started);
            Assert.InRange(GameController.Score, 29, 30);
            Assert.Equal(GameController.Score.ToString(), Shown("Score"));
            Assert.InRange(Player.m_percent, 31.5f, 32.5f);
            Assert.Null(GameObject.Find("Tutorial"));
            Assert.InRange(Vector2.Distance(Camera.main.transform.position, Player.transform.position), 0.1f, 5f);
            // The score grows at about 15 a second, 29 to 30 after 2 s and 104 to 105 after 7 s,
            // while the curve keeps exactly six nodes as it recycles.
            Engine.Run(5f);
            Assert.Equal(6, curve.NodeObjects.Count);
            Assert.InRange(Player.m_percent, 41.5f, 42.5f);
            Assert.InRange(GameController.Score, 104, 105);
        }

        [Fact]
        public void TapSwapsSidesThroughTheAnimator() {
            Launch();
            Transform shell = GameObject.Find("Shell").transform;
            Tap();
            Assert.Equal(CurvePosType.Left, Player.m_type);
            // A tap during the swap is ignored: the side flips when the first swap ends, 0.2 s in.
            Tap(0.15f);
            Assert.Equal(CurvePosType.Right, Player.m_type);
            // The shell's y scale mirrors the side: -1 on Right, 1 on Left.
            Assert.Equal(-1f, shell.localScale.y);
            Tap(0.5f);
            Assert.Equal(CurvePosType.Left, Player.m_type);
            Assert.Equal(1f, shell.localScale.y);
        }

        [Fact]
        public void RunningIntoObstaclesCostsTheShieldThenTheGame() {
            Launch();
            var log = new RunLog();
            PlayToGameOver();
            // Only shield and kill events, in order: the first hit takes the shield and the last
            // one kills.
            var hits = log.m_seen.Where(s => s == "shield lost" || s == "kill").ToList();
            Assert.Equal("shield lost", hits[0]);
            Assert.Equal("kill", hits.Last());
            int score = GameController.Score;
            Assert.True(score > 100);
            Assert.Equal(score.ToString(), Shown("FinalScore"));
            Assert.Equal(1, User.m_deadCount);

            // Saved at game over: the next launch reads the best score back.
            Engine.Reset();
            Launch();
            Assert.Equal(score, User.m_bestScore);
            Assert.Equal(score.ToString(), Shown("BestScore"));
        }

        [Fact]
        public void ShieldTakesTheFirstHitInvincibilityTheNextThenAHitKills() {
            Launch();
            Tap(0.5f);
            // Spikes 3, 9 and 20 percent ahead: the first takes the shield, the second falls
            // inside the invincibility that follows, and the third kills.
            Place(ObstacleType.Spike, 3f);
            Place(ObstacleType.Spike, 9f);
            Place(ObstacleType.Spike, 20f);
            Engine.Run(1f);
            Assert.False(Shielded);
            Assert.InRange(PlayerController.InvincibleTime, 1f, 2f);
            Engine.Run(1f);
            Assert.False(GameController.IsGameOver);
            // Game over comes between 2 and 3.5 s; the player object goes at once, but the
            // GameOver screen only shows a second later.
            Engine.Run(1.5f);
            Assert.True(GameController.IsGameOver);
            Assert.Null(GameObject.Find("Player"));
            Assert.Null(GameObject.Find("GameOver(Clone)"));
            Engine.Run(1f);
            Assert.NotNull(GameObject.Find("GameOver(Clone)"));
        }

        [Fact]
        public void PassingAnObstacleIsADodge() {
            Launch();
            Tap(0.5f);
            var log = new RunLog();
            // The first two lie on the other side and are passed, each logged as a dodge; the
            // third is on the player's side, so it costs the shield and breaks.
            Place(ObstacleType.Spike, 3f, true);
            Place(ObstacleType.LadyBug, 5f, true);
            // One that hits is no dodge.
            Place(ObstacleType.Spike, 7f);
            Engine.Run(2f);
            Assert.Equal(new[] { "dodge spike", "dodge bug", "shield lost", "break" }, log.m_seen);
        }

        [Fact]
        public void CurrencyPickupAddsOneTwoWithSkin45() {
            Launch();
            Tap(0.5f);
            // A coin 3 percent ahead is picked within a second and its object goes back to the
            // pool.
            CurveObject coin = Place(ObstacleType.Currency, 3f);
            Engine.Run(1f);
            Assert.Equal(1, User.m_currency);
            Assert.Equal("1", Shown("Currency"));
            Assert.False(coin.gameObject.activeSelf);
            // With skin 45 owned the next coin adds 2, so 1 + 2 = 3 both in the save and in the
            // run's earnings.
            User.m_skins.Add(45);
            Place(ObstacleType.Currency, 3f);
            Engine.Run(1f);
            Assert.Equal(3, User.m_currency);
            Assert.Equal(3, GameController.CurrencyEarned);
        }

        [Fact]
        public void BonusGivesTheShieldBackSpeedAndScoredBreaks() {
            Launch();
            Tap(0.5f);
            Place(ObstacleType.Spike, 3f);
            // The spike first takes the shield, then the bonus gives it back.
            Place(ObstacleType.Bonus, 8f);
            Engine.Run(1.5f);
            Assert.True(Shielded);
            Assert.InRange(PlayerController.BonusTime, 7f, 8f);
            Assert.Equal(4f, GameController.SpeedCoef);
            int score = GameController.Score;
            // Each break adds the combo and shows it, scaled up to twice its size at ten.
            string output = Output(() => {
                for(int i = 1; i <= 11; i++) {
                    // Eleven spikes 1 to 11 percent ahead, all broken under the bonus for combos
                    // +1 to +11.
                    Place(ObstacleType.Spike, i);
                }
                Engine.Run(0.8f);
            });
            Assert.False(GameController.IsGameOver);
            Assert.Equal(11, GameController.Combo);
            // Combo points 1 + 2 + ... + 11 = 66, and the other 31 to 33 come from the running
            // score over the 0.8 s.
            Assert.InRange(GameController.Score - score, 66 + 31, 66 + 33);
            // Each label's parent scale by its text: 1 + combo / 10, capped at 2, so +1 gives 1.1,
            // +5 gives 1.5, and +10 and +11 give 2.
            var scales = Object.FindObjectsOfType<TextMesh>().ToDictionary(t => t.text, t => t.transform.parent.localScale.x);
            Assert.Equal(1.1f, scales["+1"], 3);
            Assert.Equal(1.5f, scales["+5"], 3);
            Assert.Equal(2f, scales["+10"], 3);
            Assert.Equal(2f, scales["+11"], 3);
            // Once the first labels are back in the pool, the next break reuses one: each increment prints once, in order.
            output += Output(() => {
                Engine.Run(0.5f);
                Place(ObstacleType.Spike, 1f);
                Engine.Run(0.5f);
            });
            // Twelve breaks in all print Combo: +1 to +12 once each; TrimEnd drops any trailing
            // carriage return from the split lines.
            Assert.Equal(Enumerable.Range(1, 12).Select(i => "Combo: +" + i), output.Split('\n').Where(l => l.StartsWith("Combo: ")).Select(l => l.TrimEnd()));
        }

        [Fact]
        public void BonusEndsInStagesAndBreaksWhatIsLeft() {
            Launch();
            Tap(0.5f);
            var log = new RunLog();
            Place(ObstacleType.Bonus, 3f);
            // 7.5 s into the bonus, a spike on the other side is still ahead when the bonus ends
            // 1.5 s later, and it is broken.
            Engine.Run(7.5f);
            CurveObject left = Place(ObstacleType.Spike, 15f, true);
            Engine.Run(1.5f);
            Assert.True(left.m_destroyable.IsDestroy);
            // With dodges and breaks filtered out, only the four bonus stages remain, each with
            // its time check true.
            Assert.Equal(new[] { "bonus", "will end True", "end True", "bonus off True" }, log.m_seen.Where(s => !s.StartsWith("dodge") && !s.StartsWith("break")));
            // At the end, what is left breaks without scoring.
            var end = log.m_seen.SkipWhile(s => s != "end True").Skip(1).TakeWhile(s => s != "bonus off True").ToList();
            Assert.NotEmpty(end);
            Assert.All(end, s => Assert.Equal("break", s));
            // Afterwards the speed is back at 1.5, the combo is reset and the shield stays.
            Assert.Equal(1.5f, GameController.SpeedCoef);
            Assert.Equal(0, GameController.Combo);
            Assert.True(Shielded);
        }

        [Fact]
        public void OnlyWeightedDifficultiesArePickedAndACurrencyTurnsBonus() {
            // The builder is replaced so that right after SceneGame.Build the controller gets
            // m_bonusDelay -1 and m_randomCooldown 0 before the reload uses it.
            Engine.RegisterScene("SceneGame", () => {
                SceneGame.Build();
                var built = Object.FindObjectOfType<ObstacleController>();
                built.m_bonusDelay = -1f;
                built.m_randomCooldown = 0f;
            });
            Reload();
            var obstacles = Object.FindObjectOfType<ObstacleController>();
            // Zero weight on the other four difficulties leaves Medium as the only pick.
            obstacles.m_weightVeryEasy = obstacles.m_weightEasy = obstacles.m_weightHard = obstacles.m_weightVeryHard = 0f;
            Tap(0.02f);
            // The one Medium pattern: cricket, currency (the first one a bonus), spike, bee safe, currency, bee.
            var laid = Object.FindObjectsOfType<CurveObject>().Where(c => c.Index == 4).OrderBy(c => c.Percent).ToList();
            Assert.Equal(new[] { "Cricket", "Bonus", "Spike", "BeeSafe", "Currency", "Bee" }, laid.Select(c => c.name.Replace("(Clone)", "")));
            // Animations start at an offset given by the line.
            Assert.Equal(0.5f, laid[3].m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
            // The cricket jumps to the other side once.
            CurvePosType side = laid[0].Type;
            // Checked at 1.1 s and again at 3.1 s, so a second jump back would show.
            Engine.Run(1.1f);
            Assert.NotEqual(side, laid[0].Type);
            Engine.Run(2f);
            Assert.NotEqual(side, laid[0].Type);
        }

        [Fact]
        public void RecycleDropsTheFirstNodeAndShiftsWhatIsOnTheCurve() {
            Launch();
            var curve = Object.FindObjectOfType<CurveController>();
            // The first and last of the six nodes are kept to check the shift after a recycle.
            Node first = curve.NodeObjects[0], last = curve.NodeObjects[5];
            Tap(0.5f);
            // One spike behind the player on node 0 and one far ahead on node 3, both on the other
            // side so neither hits.
            CurveObject behind = Place(ObstacleType.Spike, -5f, true, 0);
            CurveObject ahead = Place(ObstacleType.Spike, 30f, true, 3);
            // After 6.5 s the first node has been recycled: six nodes remain, the old last moves
            // to index 4 and the new node links both ways to it.
            Engine.Run(6.5f);
            Assert.Equal(6, curve.NodeObjects.Count);
            Assert.DoesNotContain(first, curve.NodeObjects);
            Assert.Same(last, curve.NodeObjects[4]);
            Assert.Same(curve.NodeObjects[5], last.NextNode);
            Assert.Same(last, curve.NodeObjects[5].PrevNode);
            // Back in the pool, or already handed out again to the pattern laid at the new node.
            Assert.True(!behind.gameObject.activeSelf || behind.Index == 4);
            // The piece ahead moved down one node, 3 to 2, and its percent was shifted back to 32
            // to 34.
            Assert.Equal(2, ahead.Index);
            Assert.InRange(ahead.Percent, 32f, 34f);
            Assert.Contains(Object.FindObjectsOfType<CurveObject>(), c => c.Index == 4);
        }

        [Fact]
        public void EachNewGameTakesAnotherEnvironmentAndEveryFourthRains() {
            // Each game prints its music: that of the environment whose glow it shows, or the rain's every fourth game.
            var heard = new HashSet<string>();
            Obdevel.Environment previous = null;
            // Two rains at least, then until every music was heard.
            for(int game = 0; game < 8 || heard.Count < 4 && game < 40; game++) {
                string output = Output(() => {
                    if(game == 0) {
                        Launch();
                    } else {
                        // Setting the counter before Reload decides the environment and the rain
                        // for that game.
                        User.m_gameCounter = game;
                        Reload();
                    }
                });
                var controller = Object.FindObjectOfType<EnvironmentController>();
                // The environment is found by matching its glow colour against the controller's
                // glow.
                Obdevel.Environment environment = controller.m_data.m_environments.Find(e => e.m_glow.Equals(controller.m_glow.color));
                Assert.NotNull(environment);
                Assert.NotSame(previous, environment);
                previous = environment;
                // Every fourth game rains, counters 3, 7, 11 and so on, and then Rain replaces
                // Glow.
                bool rain = game % 4 == 3;
                string music = rain ? "Rain" : environment.m_audio;
                Assert.Equal(new[] { "Music: " + music }, output.Split('\n').Where(l => l.StartsWith("Music: ")));
                heard.Add(music);
                Assert.Equal(rain, GameObject.Find("Rain") != null);
                Assert.Equal(!rain, GameObject.Find("Glow") != null);
            }
            Assert.Equal(new[] { "MusicGarden", "MusicNight", "MusicForest", "Rain" }.OrderBy(m => m), heard.OrderBy(m => m));
        }

        [Fact]
        public void ScreenshotsAtStartAndEveryFrequencyThenThePreviewShowsAndHides() {
            Launch();
            // Two seconds between shots, set before the tap.
            Object.FindObjectOfType<ScreenshotSystem>().m_frequency = 2f;
            Tap();
            Sprite shot = ScreenshotSystem.GetSprite();
            Assert.NotNull(shot);
            // The same sprite comes back until the next shot is taken.
            Assert.Same(shot, ScreenshotSystem.GetSprite());
            Engine.Run(2f);
            Assert.NotSame(shot, ScreenshotSystem.GetSprite());
            // Two spikes end the run, shield first and then the kill, so the preview shows on game
            // over.
            Place(ObstacleType.Spike, 3f);
            Place(ObstacleType.Spike, 20f);
            Engine.Run(6f);
            var preview = Object.FindObjectOfType<ScreenshotController>();
            Assert.Equal(Vector3.one, preview.m_preview.localScale);
            Assert.NotNull(preview.m_image.sprite);
            Click("HidePreview");
            // 0.9 s lets the hide finish, and the controller is destroyed.
            Engine.Run(0.9f);
            Assert.Null(Object.FindObjectOfType<ScreenshotController>());
        }
    }
}
