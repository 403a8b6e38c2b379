/*
 * Holds the persistent game state and the per-run gameplay loop, joined by events published
 * through NotificationSystem. Game is a singleton kept across scenes; it loads the encrypted user
 * save at startup and writes it back after purchases, ads, shares, game overs and other published
 * changes. GameController lives in the play scene: StartGame resets the run, Update accumulates
 * time and distance score, and destroyed objects add combo points. A KillEvent leads a second
 * later to GameOver, which picks the frame rate and forced-ad flag and publishes GameOverEvent,
 * and Game then records the run into the user data and saves it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

using Obdevel;

namespace Obdevel {
    public class Game : MonoBehaviour {
        // Variables
        private static Game Instance;
        /// <summary>
        /// Static, so User reads it without an instance; it stays null until the first Awake
        /// creates it.
        /// </summary>
        private static UserData _user;

        public GameData m_data;
        public GameObject m_prefabAnalytics;

        public static UserData User {
            get { return _user; }
        }

        public static GameData Data {
            // Goes through the instance, so reading it before the first Awake dereferences null.
            get { return Instance.m_data; }
        }

        // Awake
        private void Awake() {
            // The first Game becomes the persistent one; any copy arriving with a later scene load
            // is destroyed, so the user is loaded only once.
            if(Instance == null) {
                Instance = this;
                Application.targetFrameRate = 60;
                DontDestroyOnLoad(gameObject);

                NotificationSystem.Subscribe(this);

                // Created before LoadUser because loading overwrites the fields of this object
                // rather than replacing it.
                _user = new UserData();
                LoadUser();

                // Runs only after the save is loaded, the same order ResetUser uses after creating
                // a fresh user.
                MissionSystem.RefreshMission();

                if(m_prefabAnalytics != null) {
                    // Kept across scene loads, as this object is, so later games are still reported.
                    DontDestroyOnLoad(Instantiate(m_prefabAnalytics));
                }

                LanguageManager.Init();
            } else {
                Destroy(gameObject);
            }
        }

        // Load the user
        public static void LoadUser() {
            string data = string.Empty;
            // The save file takes precedence; the keychain copy is read only when no file exists.
            if(File.Exists(UserData.Path)) {
                data = File.ReadAllText(UserData.Path);
            } else {
                data = KeychainWrapper.GetValue("save");
            }

            // An empty or missing save leaves the defaults of the new UserData; otherwise the
            // Base64 text is decrypted and its JSON fields overwrite _user, so fields absent from
            // the JSON keep their defaults.
            if(!string.IsNullOrEmpty(data)) {
                string json = CryptoSystem.Decryption(data);
                JsonUtility.FromJsonOverwrite(json, _user);
            }
        }

        // Reset the user
        public static void ResetUser() {
            _user = new UserData();
            MissionSystem.RefreshMission();
            SaveUser();
        }

        // Save the user
        public static void SaveUser() {
            if(File.Exists(UserData.Path)) {
                File.Delete(UserData.Path);
            }

            // Both stores receive the same encrypted Base64 text, and LoadUser can read it back
            // from either.
            string json = JsonUtility.ToJson(_user);
            string data = CryptoSystem.Encryption(json);
            File.WriteAllText(UserData.Path, data);
            KeychainWrapper.SetValue(data, "save");
        }

        // OnApplicationPause
        private void OnApplicationPause(bool pauseStatus) {
            // Saves only when the app is paused, not when it resumes.
            if(pauseStatus) {
                SaveUser();
            }
        }

        // AddSkin
        public static void AddSkin(SkinSetting p_setting) {
            // Requires a live Game and a skin not owned yet, so adding the same skin twice saves
            // only once.
            if(Instance != null && p_setting != null && !_user.m_skins.Contains(p_setting.m_id)) {
                _user.m_skins.Add(p_setting.m_id);
                SaveUser();
            }
        }

        // Event
        public void HandleEvent(PurchaseEvent p_event) {
            // Any id containing noads only raises m_purchaseCount, which GameController checks to
            // keep forced ads off; every other id must be a numeric skin id, because int.Parse
            // throws otherwise.
            if(p_event.m_id.Contains("noads")) {
                User.m_purchaseCount++;
                SaveUser();
            } else {
                int id = int.Parse(p_event.m_id);
                // A skin that is already owned changes nothing and publishes nothing.
                if(!User.m_skins.Contains(id)) {
                    User.m_purchaseCount++;
                    User.m_skins.Add(id);
                    User.m_animationSkinUnlocked.Add(id);
                    SaveUser();

                    // Game's own NewSkinEvent handler saves again before the scene reload that
                    // follows.
                    NotificationSystem.Publish(new NewSkinEvent(SkinUnlockType.Pay, id));
                    SceneSystem.Load("SceneGame");
                }
            }
        }

        // Event
        public void HandleEvent(WatchAdEvent p_event) {
            User.m_adWatchCount++;
            SaveUser();
        }

        // Event
        public void HandleEvent(ShareScoreEvent p_event) {
            User.m_shareCount++;
            SaveUser();
        }

        // Event
        public void HandleEvent(ShareSkinEvent p_event) {
            User.m_shareCount++;
            SaveUser();
        }

        // Event
        public void HandleEvent(PurchaseCurrencyEvent p_event) {
            SaveUser();
        }

        // Event
        public void HandleEvent(GameOverEvent p_event) {
            // The flag comes from GameController.GameOver when the user qualifies for a forced ad.
            if(p_event.m_displayForcedAd) {
                AdSystem.DisplayAdSkippableVideo();
            }

            User.m_gameCounter++;
            // m_timer was truncated to whole seconds, so a 12.9 s run adds 12.
            User.m_playTime += p_event.m_timer;

            // Stored only when GameController judged the score strictly above the best it captured
            // at the start.
            if(p_event.m_newBestScore) {
                _user.m_bestScore = p_event.m_score;
            }
            // The default leaderboard; dropped while signed out.
            SocialGameSystem.ReportScore(p_event.m_score, null);

            SaveUser();
        }

        // Event
        public void HandleEvent(SkinSelectionEvent p_event) {
            SaveUser();
        }

        // Event
        public void HandleEvent(NewSkinEvent p_event) {
            SaveUser();
        }

        // Event
        public void HandleEvent(CurrencyUpdateEvent p_event) {
            // IsGameOver is also true when there is no GameController, so updates outside a run
            // save, while pickups during a run do not.
            if(GameController.IsGameOver) {
                SaveUser();
            }
        }

        // Event
        public void HandleEvent(MissionStackUpdateEvent p_event) {
            SaveUser();
        }

        // Event
        public void HandleEvent(DisplayCollectionEvent p_event) {
            SaveUser();
        }

        // Event
        public void HandleEvent(AudioMuteEvent p_event) {
            SaveUser();
        }
    }
}

/// <summary>
/// StartGame publishes this twice in a row, first with m_delay true and then false.
/// </summary>
public class StartGameEvent {
    public bool m_delay;
    public StartGameEvent(bool p_delay) {
        m_delay = p_delay;
    }
}

public class CollectEvent {
    public CollectEvent(){}
}

public class ScoreUpdateEvent {
    public bool m_newBestScore;
    public ScoreUpdateEvent(bool p_newBestScore) {
        m_newBestScore = p_newBestScore;
    }
}

/// <summary>
/// Carries a finished run's results; the constructor cuts the timer to whole seconds.
/// </summary>
public class GameOverEvent {
    public int  m_score;
    public bool m_newBestScore;
    public int  m_currencyCount;
    public int  m_timer;
    public bool m_displayForcedAd;
    public GameOverEvent(int p_score, bool p_newBestScore, int p_currencyCount, float p_timer, bool p_displayForcedAd) {
        m_score = p_score;
        m_newBestScore = p_newBestScore;
        m_currencyCount = p_currencyCount;
        m_timer = (int)p_timer;
        m_displayForcedAd = p_displayForcedAd;
    }
}

/// <summary>
/// Per-scene run controller whose static properties read a single Instance and fall back to neutral
/// values (0, false, null or 1) when no controller exists; IsGameOver falls back to true.
/// </summary>
public class GameController : MonoBehaviour {
    // Variables
    private Transform _audioListener;

	// Public functions
    public bool _displayForcedAd;
	public static bool DisplayForcedAd
	{
		get
		{
			if(Instance != null) {
				return Instance._displayForcedAd;
            }
			return false;
		}
	}

	public static bool Started { get; set; }

    public static int PreviousBestScore { get; set; }

	public static int Combo
	{
		get
		{
			if(Instance != null)
				return Instance._combo;
			return 0;
		}
	}

	public static SkinSetting Skin
	{
		get
		{
			if(Instance != null)
			{
				// Chosen lazily on the first read: the user's selected skin, or a random one when
				// none is selected, then kept for the rest of this controller's life.
				if(Instance._currentSkin == null)
				{
					Instance._currentSkin = Game.User.SkinSelected;
					if(Instance._currentSkin == null)
					{
						Instance._currentSkin = RandomSkin.GetRandom(false, false, null);
					}
				}
				return Instance._currentSkin;
			}
			return null;
		}
	}

	public static int Score
	{
		get
		{
			if(Instance == null)
				return 0;
			return (int)Instance._score;
		}
	}

	public static int CurrencyEarned
	{
		get
		{
			if(Instance == null)
				return 0;
			return Instance._currencyEarned;
		}
	}

	public static bool IsPaused
	{
		get
		{
			if(Instance == null)
				return false;
			return Instance._paused;
		}
		set
		{
			if(Instance != null)
			{
				Instance._paused = value;
            }
		}
    }

	public static bool IsResuming
	{
		get
		{
			if(Instance == null)
				return false;
			return Instance._resuming;
		}
		set
		{
			if(Instance != null)
			{
				Instance._resuming = value;
			}
		}
	}

    public static bool IsBestScore
	{
		get
		{
			if(Instance == null)
				return false;
			return Instance._bestScore;
		}
	}

	public static float CurrentTime
	{
		get
		{
			if(Instance == null)
				return 0.0f;
			return Instance._currentTime;
        }
    }

    public static bool IsGameOver {
        get {
            if(Instance == null)
                return true;
            return Instance._gameOver;
        }
    }

    public static float SpeedCoef {
        get { 
            if(Instance == null)
                return 1.0f;
            // While bonus time runs, the speed is a fixed 4, so the distance score grows four
            // times as fast as at coefficient 1; SpeedCoefFixed ignores the bonus.
            if(PlayerController.BonusTime > 0.0f) {
                return 4.0f;
            }
            return Instance.m_speedCoef; 
        }
    }
    public static float SpeedCoefFixed {
        get { 
            if(Instance == null)
                return 1.0f;
            return Instance.m_speedCoef; 
        }
    }

    public static float CoefDistance {
        get { 
            if(Instance == null)
                return 1.0f;
            return Instance.m_coefDistance; 
        }
    }

    public static CurveFollower Player {
        get { 
            if(Instance == null)
                return null;
            return Instance.m_player; 
        }
    }

    // Variables
    public SkinDisplay      m_playerSkin;
    public CurveFollower    m_player;
    public GameObject       m_gameOver;

    public float m_speedCoef;
    public float m_coefDistance;

    public GameObject m_scoreIncrement;
    public Animator   m_animatorFlash;

    public AudioSource m_audioSource;

    public UnityEngine.UI.Image m_tuto;

    private float _currentTime = 0f;
    private float _score = 0f;

    private bool _resuming = false;
    private bool _paused = false;
    private bool _gameOver = false;
    private bool _bestScore = false;

	private int _combo = 0;


    private SkinSetting _currentSkin = null;

	private int _currencyEarned = 0;
	private int _currencyAtStart = 0;

	/// <summary>
	/// Static but reset in Awake; it counts only frames of active play, for the average frame rate
	/// worked out in GameOver.
	/// </summary>
	private static int _frameCount = 0;

    private static GameController Instance;

    // Awake
    private void Awake() {
		Started = false;

        // Each new controller replaces the previous one as the static Instance.
        Instance = this;

        NotificationSystem.Subscribe(this);

        _frameCount = 0;
    }

    // Start
    private void Start () {
        // Update later moves the listener to the player, so positional sounds are heard from
        // there.
        _audioListener = GameObject.FindObjectOfType<AudioListener>().transform;

        if(m_playerSkin != null) {
            m_playerSkin.SetSkin(Skin);
        }
    }

    // StartGame
    public static void StartGame() {
        // Started stops a second start within the same run; Awake clears it.
        if(Instance != null && !Started) {
            Started = true;

            // Captured before play, so best-score checks compare against the record as it stood at
            // the start.
            PreviousBestScore = Game.User.m_bestScore;


			Instance._bestScore = false;
			Instance._score = 0.0f;
			Instance._currentTime = 0.0f;
			Instance._gameOver = false;
			Instance._paused = false;

			// Baseline for _currencyEarned, which is the difference from this value.
			Instance._currencyAtStart = Game.User.m_currency;

            NotificationSystem.Publish(new StartGameEvent(true));
            NotificationSystem.Publish(new StartGameEvent(false));

            // This game counts for the unfinished mission once GameStart has reported the count before it.
            Mission mission = Game.User.MissionCurrent;
            if(mission != null && !mission.Finished) {
                mission.m_gameCount++;
            }
        }
    }
    
    // Event
    public void HandleEvent(PauseEvent p_event) {
        if(p_event.m_state == PauseState.Game) {
            // Returning to play restarts the source only when a bonus loop was playing; every
            // other pause state pauses it.
            if(PlayerController.BonusTime > 0) {
                m_audioSource.UnPause();
            }
        } else {
            m_audioSource.Pause();
        }
    }

    public void Resume()
    {
        PauseMenu.DisablePause();
    }

    // Event
    public void HandleEvent(MissionSuccessEvent p_event) {
        InfoBar.DisplayMessage(p_event.m_mission.Description, InfoIcon.Success);
    }
    public void HandleEvent(MissionFailureEvent p_event) {
        InfoBar.DisplayMessage(p_event.m_mission.Description, InfoIcon.Fail);
    }

    // Event
    public void HandleEvent(CollectEvent p_event) {
        AudioSystem.PlaySFX("Currency");
        // The CurrencyUpdateEvent reaches both this controller, which recomputes the earnings, and
        // Game, which saves only after game over.
        Game.User.AddCurrency(1);

        NotificationSystem.Publish(new CurrencyUpdateEvent());
    }

    public void HandleEvent(CurrencyUpdateEvent p_event) {
        // For example, 120 at the start and 123 now gives 3; any other change to the balance
        // during the run is counted as well.
        _currencyEarned = Game.User.m_currency - _currencyAtStart;
    }

    // Event
    public void HandleEvent(KillEvent p_event) {
        // Only the first kill counts; setting _gameOver also halts Update, so score and time stay
        // frozen during the one-second delay.
        if(!_gameOver) {
            _gameOver = true;
            Game.User.m_deadCount++;

            // Invoke finds the method by its name string, so renaming GameOver breaks this call.
            Invoke("GameOver", 1f);
        }
    }

    // GameOver
    private void GameOver() {
		// Average frame rate of play: 2700 frames in 50 s is 54, above 45, so 60 is targeted; 1800
		// frames in 50 s is 36, which gives 30. With no time counted, 0/0 is NaN, the test is
		// false, and 30 is chosen.
		if(_frameCount / _currentTime > 45)
			Application.targetFrameRate = 60;
		else
			Application.targetFrameRate = 30;


        // Strictly greater, so tying the record is not a new best.
        _bestScore = Score > PreviousBestScore;

        Game.User.m_forcedAd++;
        // Needs no purchases (noads included), m_forcedAd at 4 or more, and an ad that is ready.
        if(Game.User.m_purchaseCount == 0 && Game.User.m_forcedAd >= 4 && AdSystem.IsReadySkippableVideo()) {
            _displayForcedAd = true;
            Game.User.m_forcedAdCounter++;
        }


        Instantiate(m_gameOver);

        // The score is truncated to int here, and Game records it on receipt.
        NotificationSystem.Publish(new GameOverEvent((int)_score, _bestScore, _currencyEarned, _currentTime, _displayForcedAd));
    }

    // Update
    private void Update() {
        // All four conditions must hold, so nothing advances before StartGame, while paused or
        // resuming, or after a kill.
        if(!IsPaused && Started && !IsGameOver && !IsResuming) {
            _audioListener.position = m_player.transform.position;
            _currentTime += Time.deltaTime;

			_frameCount++;

            // At 0.02 s per frame, SpeedCoef 1 and m_coefDistance 5, each frame adds 0.1; during
            // bonus time it adds 0.4.
            _score += Time.deltaTime * SpeedCoef * m_coefDistance;

            if(m_tuto.gameObject.activeSelf) {
                Color col = m_tuto.color;
                // Alpha falls by one per second of play, so a fully opaque tutorial image has
                // faded after about a second and is then deactivated.
                col.a -= Time.deltaTime;
                m_tuto.color = col;
                if(col.a <= 0f) {
                    m_tuto.gameObject.SetActive(false);
                }
            }
        }
    }

    // Event
    public void HandleEvent(DestroyEvent p_event) {
        if (p_event.m_score) {
            // Each scoring destroy adds the growing combo: three in a row add 1, 2 and 3, six in
            // total, until an UpdateBonusEvent with m_enabled false resets it.
            _combo++;
            _score += _combo;

            // Reports whether the running score now beats the record captured at the start.
            NotificationSystem.Publish(new ScoreUpdateEvent(_score > PreviousBestScore));

            GameObject increment = PoolManager.SpawnObject(m_scoreIncrement, p_event.m_pos, Quaternion.identity);

            TextMesh txt = increment.GetComponentInChildren<TextMesh>();
            txt.text = "+" + _combo;

            // Mathf.Lerp clamps its factor, so the popup scale is 1.3 at combo 3 and stays at 2
            // from combo 10 on.
            float scale = Mathf.Lerp(1f, 2f, _combo / 10f);
            increment.transform.localScale = Vector3.one * scale;
        }
    }

    // Event
    public void HandleEvent(UpdateBonusEvent p_event) {
        if(!p_event.m_enabled) {
            _combo = 0;
        }
    }

    // Event
    public void HandleEvent(BonusEvent p_event) {
        // Loops on m_audioSource, the same source that PauseEvent pauses and BonusEndEvent stops.
        AudioSystem.PlaySFXLoop("BonusLoop", m_audioSource);
    }
    // Event
    public void HandleEvent(BonusEndEvent p_event) {
        m_audioSource.Stop();
        m_animatorFlash.CrossFade("Flash", 0.0f, 0, 0.0f);
    }

}
