// SceneGame as the Unity scene holds it: systems, camera, curve, player, obstacles, menu, popups and their prefabs.
using System.Collections.Generic;
using System.Reflection;
using Obdevel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds SceneGame as a tree of GameObjects, components and prefabs, through Build, which Program
/// registers under the scene name. Build first calls Systems for the objects both scenes share and
/// the main camera. It then builds the curve, environment, player and camera follow, and the UI on
/// a Canvas. Obstacles, popups and cards come from the small builders below and are turned into
/// prefabs with Engine.Prefab. A few values are shared by reference between parts: the curve
/// material, the impact effect and the curve itself. Program's commands find several objects by
/// name, so those names must stay as they are.
/// </summary>
public static class SceneGame
{
    // Small builders, shared with SceneMinigame.
    internal static GameObject Obj(string p_name, Transform p_parent = null, bool p_active = true)
    {
        var go = new GameObject(p_name);
        if(p_parent != null) {
            // Passing false keeps the child's local position, rotation and scale as set, rather
            // than keeping its world placement.
            go.transform.SetParent(p_parent, false);
        }
        // Active state is set last, after parenting. Objects built inactive, such as Fade or
        // ConfirmReset, are not found by GameObject.Find, so Program's click command reports them
        // missing until a script shows them.
        go.SetActive(p_active);
        return go;
    }

    internal static T Add<T>(string p_name, Transform p_parent = null) where T : Component
    {
        // Each call makes a new GameObject, so every component added this way sits on its own
        // object. To put a second component on the same object, callers use
        // gameObject.AddComponent, as BestScore does.
        return Obj(p_name, p_parent).AddComponent<T>();
    }

    internal static Transform Tr(string p_name, Transform p_parent = null)
    {
        return Obj(p_name, p_parent).transform;
    }

    internal static Text Label(string p_name, Transform p_parent)
    {
        // The Text starts empty; the script it is handed to fills it.
        return Add<Text>(p_name, p_parent);
    }

    // A label whose text comes from the language file.
    internal static GameObject Localized(string p_name, Transform p_parent, string p_key)
    {
        var localize = Add<Localize>(p_name, p_parent);
        // The Text sits on the same object as Localize, which gets both it and the key.
        localize.m_text = localize.gameObject.AddComponent<Text>();
        localize.m_key = p_key;
        return localize.gameObject;
    }

    // A button whose onClick calls the given script methods, as the scene wires them.
    internal static Button Btn(string p_name, Transform p_parent, params UnityAction[] p_actions)
    {
        var button = Add<Button>(p_name, p_parent);
        // Listeners are added in the order given, so in SkinUnlocked Select runs before Close.
        // With no actions the button has no listener, and callers such as Collection add theirs
        // afterwards.
        foreach(UnityAction action in p_actions) {
            button.onClick.AddListener(action);
        }
        return button;
    }

    internal static Animation Clip(GameObject p_go, string p_clip)
    {
        var animation = p_go.AddComponent<Animation>();
        // The clip is new and carries only its name.
        animation.clip = new AnimationClip { name = p_clip };
        return animation;
    }

    internal static Material Mat(string p_name)
    {
        // The material is named after its shader, which Shader.Find looks up by that name.
        return new Material(Shader.Find(p_name));
    }

    // A private [SerializeField] the scene sets.
    internal static void Set(object p_target, string p_field, object p_value)
    {
        // Only instance non-public fields declared on the runtime type are found. An unknown name
        // makes GetField return null, and SetValue then throws. The boxed value must match the
        // field's type, which is why randomAngle is passed as 20f and numberSection as 5.
        p_target.GetType().GetField(p_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p_target, p_value);
    }

    internal static RectTransform Rect(GameObject p_go, float p_width, float p_height)
    {
        // AddComponent<RectTransform> replaces the object's Transform, and sizeDelta sets its
        // width and height.
        var rect = p_go.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(p_width, p_height);
        return rect;
    }

    // An effect prefab that goes back to its pool after a while.
    internal static GameObject Fx(string p_name, float p_delay = 0.5f)
    {
        var go = Obj(p_name);
        // ReleaseAfterDelay defaults to half a second here; ImpactSprite passes 2 and
        // BonusParticle passes 1.
        go.AddComponent<ReleaseAfterDelay>().m_delay = p_delay;
        return Engine.Prefab(go);
    }

    // What both scenes hold: key, game, fade, sound and camera.
    internal static Camera Systems(params string[] p_clips)
    {
        // GameData comes from Resources, and the Game component gets the same asset.
        GameData data = Resources.Load<GameData>("GameData");
        // The skin card a shared skin is rendered from.
        var share = Obj("ShareSkin");
        // The share card is a camera together with a skin display, stored in GameData as a prefab.
        share.AddComponent<Camera>();
        share.AddComponent<SkinSettingDisplay>();
        data.m_shareSkin = Engine.Prefab(share);
        var game = Add<Game>("Game");
        game.m_data = data;
        game.m_prefabAnalytics = Engine.Prefab(Add<TrackingAnalytics>("Analytics").gameObject);
        // The save's key lives with the game, so it stays for every save, scene loads included.
        game.gameObject.AddComponent<CryptoSystem>().m_keyLocal = "local-save-key-0123456789abcdef!";

        var scene = Add<SceneSystem>("SceneSystem");
        // The fade root starts inactive. Its CanvasGroup is driven along an ease-in-out curve from
        // 0 to 1, with m_time set to 0.5.
        scene.m_root = Obj("Fade", scene.transform, false);
        scene.m_canvasGroup = scene.m_root.AddComponent<CanvasGroup>();
        scene.m_animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        scene.m_time = 0.5f;

        var audio = Add<AudioSystem>("AudioSystem");
        audio.m_sfx = audio.gameObject.AddComponent<AudioSource>();
        // The music source is on a child of its own that carries MusicView, so each clip it starts
        // is printed by name.
        audio.m_music = Add<AudioSource>("Music", audio.transform);
        audio.m_music.gameObject.AddComponent<MusicView>();
        // Clips are empty AudioClips that carry only names, added in the order given; sounds are
        // chosen by those names, such as Destroy for broken obstacles.
        foreach(string clip in p_clips) {
            audio.m_clips.Add(new AudioClip { name = clip });
        }

        var cam = Add<Camera>("Main Camera");
        // The tag makes this the camera tagged MainCamera, which Unity's lookups by that tag
        // return.
        cam.gameObject.tag = "MainCamera";
        cam.orthographicSize = 10f;
        // Placed 10 units back on z, it looks toward the plane at z zero.
        cam.transform.position = new Vector3(0f, 0f, -10f);
        return cam;
    }

    /// <summary>
    /// References are assigned directly, so each object must exist before whatever points at it.
    /// For example, the curve is built before the follower, the body snap and the camera.
    /// </summary>
    public static void Build()
    {
        // No menu music clip: the music heard is the environment's (or the rain).
        Camera cam = Systems("MusicGarden", "MusicNight", "MusicForest", "Rain", "Currency", "Hit", "Hit2",
            "Swap1", "Swap2", "Swap3", "BonusLoop", "BonusEnd", "SkinUnlock", "UIScrollStep", "TimerPause", "MissionPoint", "Destroy");

        // The blur effect starts off.
        cam.gameObject.AddComponent<BlurBrightness>().enabled = false;
        Add<AudioListener>("AudioListener");
        Add<BlurSystem>("BlurSystem");
        Add<ScreenshotSystem>("ScreenshotSystem");
        Add<LocalNotificationSystem>("LocalNotificationSystem");
        Add<SocialGameSystem>("SocialGameSystem");
        Add<MissionSystem>("MissionSystem");

        // The curve, drawn with the environment's curve material.
        var curve = Add<CurveController>("Curve");
        // Five sections: the player stays in section 2 between recycles, where dodges are counted.
        Set(curve, "numberSection", 5);
        // The value must be a float for the field's type, hence 20f.
        Set(curve, "randomAngle", 20f);
        var rendering = curve.gameObject.AddComponent<CurveRendering>();
        Material curveMaterial = Mat("Curve");
        Set(rendering, "m_material", curveMaterial);
        Set(rendering, "accuracy", 4);

        var env = Add<EnvironmentController>("Environment");
        env.m_rainRoot = Obj("Rain", env.transform);
        env.m_glowRoot = Obj("Glow", env.transform);
        env.m_rain = Mat("Rain");
        env.m_glow = Mat("Glow");
        env.m_glowParticle = Mat("GlowParticle");
        env.m_background = Mat("Background");
        // This is the same Material instance the curve renders with, so environment changes to it
        // show on the curve.
        env.m_curve = curveMaterial;
        env.m_data = Resources.Load<EnvironmentData>("EnvironmentData");

        // The player: follows the curve, body mesh snapped on it, sprites mirrored on swaps.
        var follower = Add<CurveFollower>("Player");
        GameObject player = follower.gameObject;
        player.tag = "Player";
        // The snail starts on the Left side. PlayerView takes this as its baseline at Start, so
        // the starting side is not printed.
        follower.m_type = CurvePosType.Left;
        follower.m_controller = curve;
        follower.m_isPlayer = true;
        follower.m_speed = 4f;
        player.AddComponent<CircleCollider2D>().radius = 0.5f;
        // PlayerView's Start reads SkinAnimation.m_shield, so both must be set within Build,
        // before frames run.
        player.AddComponent<PlayerView>();

        var shell = Add<SpriteRenderer>("Shell", player.transform);
        var eyeLeft = Add<SpriteRenderer>("EyeLeft", player.transform);
        var eyeRight = Add<SpriteRenderer>("EyeRight", player.transform);
        var body = Add<MeshRenderer>("Body", player.transform);
        body.sharedMaterial = Mat("Body");
        // The body mesh is snapped to the curve over a length of 8, following the player's
        // follower.
        var snap = body.gameObject.AddComponent<CurveSnapMesh>();
        snap.m_length = 8;
        snap.m_controller = curve;
        snap.m_curveFollower = follower;
        snap.m_meshFilter = body.gameObject.AddComponent<MeshFilter>();

        var skin = player.AddComponent<SkinDisplay>();
        skin.m_shells = new List<SpriteRenderer> { shell };
        skin.m_eyes = new List<SpriteRenderer> { eyeLeft, eyeRight };
        skin.m_images = new List<Image>();
        skin.m_body = body;

        var skinAnimation = player.AddComponent<SkinAnimation>();
        var animator = player.AddComponent<Animator>();
        // Two layer-1 states of 0.2 seconds each: SwapStart marks the swap and Swap marks its end.
        animator.AddState(1, "SwapStart", 0.2f, new SwapAnimator { m_swap = true });
        animator.AddState(1, "Swap", 0.2f, new SwapAnimator { m_swapEnd = true });
        skinAnimation.m_animator = animator;
        skinAnimation.m_impactAnimation = Clip(player, "Hit");
        skinAnimation.m_meshRenderer = body;
        skinAnimation.m_transforms = new List<Transform> { shell.transform, eyeLeft.transform, eyeRight.transform };
        skinAnimation.m_shield = Obj("Shield", player.transform);
        skinAnimation.m_collider = Obj("Collider", player.transform);
        skinAnimation.m_bonus = Obj("Bonus", player.transform);
        skinAnimation.m_bonusAnimation = Clip(skinAnimation.m_bonus, "BonusEnd");
        skinAnimation.m_bonusBackground = skinAnimation.m_bonus.AddComponent<MeshRenderer>();
        // The single Impact prefab is shared by the skin animation, every hurting piece's
        // Destroyable and the obstacles' warm pool.
        GameObject impact = Fx("Impact"), impactSprite = Fx("ImpactSprite", 2f);
        skinAnimation.m_impact = impact;
        skinAnimation.m_impactSprite = impactSprite;
        skinAnimation.m_hitParticle = Fx("HitParticle");
        skinAnimation.m_bonusParticle = Fx("BonusParticle", 1f);
        skinAnimation.m_trailRoot = player.transform;
        // The trail prefab is spawned under the player's own transform.
        skinAnimation.m_trail = Engine.Prefab(Obj("Trail"));

        var curveCamera = cam.gameObject.AddComponent<CurveCamera>();
        curveCamera.m_controller = curve;
        curveCamera.m_follower = follower;
        // The camera follows the player along the same curve, with an offset of 5.
        curveCamera.m_offset = 5f;

        // UI.
        Transform canvas = Tr("Canvas");

        var gc = Add<GameController>("GameController");
        gc.m_playerSkin = skin;
        gc.m_player = follower;
        gc.m_speedCoef = 1.5f;
        gc.m_coefDistance = 10f;
        gc.m_audioSource = gc.gameObject.AddComponent<AudioSource>();
        gc.m_animatorFlash = Add<Animator>("Flash", canvas);
        gc.m_tuto = Add<Image>("Tutorial", canvas);
        // The +score popup keeps ReleaseAfterDelay's default delay and has a Combo TextMesh child.
        GameObject increment = Obj("ScoreIncrement");
        increment.AddComponent<ReleaseAfterDelay>();
        Add<TextMesh>("Combo", increment.transform);
        gc.m_scoreIncrement = Engine.Prefab(increment);
        gc.m_gameOver = GameOver();

        // Taps anywhere go to the player; popups cover it.
        var touch = Add<PlayerController>("TouchArea", canvas);
        touch.gameObject.AddComponent<DisableOnPopup>();
        touch.m_player = follower;
        GameObject splash = Obj("Splash");
        splash.AddComponent<AutoMove>();
        // The splash prefab, with AutoMove, is the effect a tap spawns.
        touch.m_impact = Engine.Prefab(splash);

        // Obstacles, prefabs in ObstacleType order.
        var obstacles = Add<ObstacleController>("Obstacles");
        obstacles.m_controller = curve;
        obstacles.m_data = Resources.Load<PatternData>("PatternData");
        // The Level clip is the timeline the obstacle controller is given.
        obstacles.m_timeline = Clip(obstacles.gameObject, "Level");
        obstacles.m_weightVeryEasy = 4f;
        obstacles.m_weightEasy = 3f;
        obstacles.m_weightMedium = 2f;
        obstacles.m_weightHard = 1f;
        obstacles.m_weightVeryHard = 0.5f;
        obstacles.m_bonusDelay = 10f;
        obstacles.m_bonusCooldown = 20f;
        obstacles.m_randomCooldown = 5f;
        // Only the impact effect is listed for warming.
        obstacles.m_warmPool = new List<GameObject> { impact };
        // Nine entries. Fly and FlySafe are spawner prefabs whose movers Mover has already turned
        // into prefabs. Every other entry is wrapped in Engine.Prefab here.
        obstacles.m_obstacles = new List<GameObject> {
            Engine.Prefab(Piece("Spike", impact, true, false)),
            Engine.Prefab(Animate(Piece("LadyBug", impact, true, true))),
            Engine.Prefab(Jump(Piece("Cricket", impact, true, true), 2f, false)),
            Spawner("Fly", Mover(Piece("FlyMover", impact, true, true), -4f)),
            Spawner("FlySafe", Mover(Piece("FlySafeMover", impact, true, true), 2f)),
            Engine.Prefab(Jump(Animate(Piece("Bee", impact, true, true)), 1.5f, true)),
            Engine.Prefab(Animate(Piece("BeeSafe", impact, true, true))),
            Engine.Prefab(Piece("Currency", impact, false, false)),
            Engine.Prefab(Piece("Bonus", impact, false, false)),
        };

        // Menu: shown before a run; its parts come and go with the game state.
        var menu = canvas.gameObject.AddComponent<MenuController>();
        // The menu root sits under the canvas, next to the bars and score it switches.
        menu.m_menu = Obj("Menu", canvas);
        // Popups cover the menu's buttons.
        Transform menuRoot = Add<DisableOnPopup>("MenuPanel", menu.m_menu.transform).transform;
        Localized("Title", menuRoot, "menu.title");
        menu.m_hint = Localized("Hint", menuRoot, "menu.hint");
        menu.m_missionReminder = Obj("MissionReminder", canvas);
        // The BestScoreDisplay reads the Text on its own object.
        var best = Label("BestScore", canvas).gameObject.AddComponent<BestScoreDisplay>();
        best.m_text = best.GetComponent<Text>();
        menu.m_bestScore = best.gameObject;
        menu.m_currency = Obj("CurrencyBar", canvas);
        var currency = Label("Currency", menu.m_currency.transform).gameObject.AddComponent<CurrencyDisplay>();
        currency.m_text = currency.GetComponent<Text>();
        currency.m_animator = currency.gameObject.AddComponent<Animator>();
        var score = Label("Score", canvas).gameObject.AddComponent<ScoreDisplay>();
        score.m_text = score.GetComponent<Text>();
        // Both the in-run score and the game-over score have auto update on.
        score.m_autoUpdate = true;
        menu.m_score = score.gameObject;
        menu.m_bottomBar = Obj("BottomBar", canvas);
        menu.m_prefabSkinSpecialUnlocked = SkinUnlocked();

        // Each Missions call builds its own card and timer prefabs, so the menu and game over do
        // not share them.
        Missions(Add<MissionStackDisplay>("Missions", menuRoot));

        var minigame = Add<MinigameController>("MinigamePanel", menuRoot);
        minigame.m_text = Label("MinigameInfo", minigame.transform);
        // The minigame button calls OpenMinigame on the controller that also owns the info label.
        minigame.m_button = Btn("Minigame", minigame.transform, minigame.OpenMinigame).gameObject;

        // The button is made with no actions; DisplayPopup is added once the Popup exists.
        var collection = Btn("Collection", menuRoot).gameObject.AddComponent<Popup>();
        collection.m_popup = CollectionPopup();
        collection.GetComponent<Button>().onClick.AddListener(collection.DisplayPopup);

        var reset = Add<ResetData>("ResetData", menuRoot);
        // These three buttons are on the ResetData object itself and stay active.
        Btn("ResetProgress", reset.transform, reset.DisplayPopup);
        Btn("AddCurrency", reset.transform, reset.AddCurrency);
        Btn("TestMinigame", reset.transform, reset.Minigame);
        // The confirm popup starts inactive, so its Confirm and Cancel can only be clicked once
        // DisplayPopup shows it.
        reset.m_confirmPopup = Obj("ConfirmReset", reset.transform, false);
        Localized("ResetQuestion", reset.m_confirmPopup.transform, "reset.confirm");
        Btn("Confirm", reset.m_confirmPopup.transform, reset.Reset);
        Btn("Cancel", reset.m_confirmPopup.transform, reset.HidePopup);

        // The bottom bar's buttons sit under a DisableOnPopup, as the menu's do.
        Transform bar = Add<DisableOnPopup>("BottomPanel", menu.m_bottomBar.transform).transform;
        var leaderboard = Btn("Leaderboard", bar).gameObject.AddComponent<Leaderboard>();
        leaderboard.GetComponent<Button>().onClick.AddListener(leaderboard.Open);
        var restore = Btn("RestorePurchases", bar).gameObject.AddComponent<RestorePurchase>();
        restore.GetComponent<Button>().onClick.AddListener(restore.Reset);

        // Pause button, countdown and popup.
        var pause = Add<PauseMenu>("PauseMenu", canvas);
        // The pause button is a direct child of the canvas, not of the menu.
        pause.m_pauseButton = Btn("Pause", canvas, pause.Pause).gameObject;
        pause.m_resume = Label("Countdown", canvas);
        // The pause popup is built with no parent and handed to PauseMenu only as a prefab.
        var pausePopup = Add<Resume>("PausePopup");
        // Its authored text is the key, localized on Awake.
        var pausedTitle = Add<LocalizedText>("Paused", pausePopup.transform);
        // With m_Localized set, the text holds the key.
        pausedTitle.m_Localized = true;
        pausedTitle.text = "pause.title";
        Btn("Resume", pausePopup.transform, pausePopup.Trigger);
        pause.m_pauseMenu = Engine.Prefab(pausePopup.gameObject);

        // Two separate roots, one for mission progress and one for the timer, each with its own
        // label.
        var progression = Add<MissionProgressionDisplay>("MissionProgression", canvas);
        progression.m_root = Obj("ProgressPopup", progression.transform);
        progression.m_text = Label("MissionCount", progression.m_root.transform);
        progression.m_rootTimer = Obj("TimerPopup", progression.transform);
        progression.m_textTimer = Label("MissionTimer", progression.m_rootTimer.transform);

        // Both icons sit under the info root with the label.
        var info = Add<InfoBar>("InfoBar", canvas);
        info.m_root = Obj("InfoRoot", info.transform);
        info.m_text = Label("Info", info.m_root.transform);
        info.m_iconSuccess = Obj("IconSuccess", info.m_root.transform);
        info.m_iconFail = Obj("IconFail", info.m_root.transform);
    }

    // An obstacle or pickup prefab: on the curve, with a collider; obstacles hurt and break.
    static GameObject Piece(string p_name, GameObject p_impact, bool p_hurts, bool p_bug)
    {
        var go = Obj(p_name);
        // The collider radius is 0.5, as on the player.
        go.AddComponent<CircleCollider2D>().radius = 0.5f;
        var curveObject = go.AddComponent<CurveObject>();
        curveObject.m_bug = p_bug;
        curveObject.m_autoFlip = true;
        if(p_hurts) {
            // The hit is read before the break.
            curveObject.m_obstacle = go.AddComponent<Obstacle>();
            var destroyable = go.AddComponent<Destroyable>();
            // The obstacle and the curve object hold the same Destroyable.
            curveObject.m_obstacle.m_destroyable = curveObject.m_destroyable = destroyable;
            destroyable.m_bug = p_bug;
            destroyable.m_audio = "Destroy";
            destroyable.m_impact = p_impact;
            // Only the Sprite child is listed for the break.
            destroyable.m_gameObjects = new List<GameObject> { Obj("Sprite", go.transform) };
        } else {
            // Only a piece named Bonus gets m_bonus; Currency is a plain pickup.
            go.AddComponent<Pickup>().m_bonus = p_name == "Bonus";
        }
        return go;
    }

    // A looping animation started at an offset given by the block.
    static GameObject Animate(GameObject p_go)
    {
        // Needs Piece first: without a CurveObject, this returns null and the next line throws.
        var curveObject = p_go.GetComponent<CurveObject>();
        curveObject.m_animator = p_go.AddComponent<Animator>();
        // Its controller's default state, the loop the offset applies to.
        curveObject.m_animator.AddState(0, "Idle", 1f);
        var start = p_go.AddComponent<OffsetStartAnimation>();
        start.m_animator = curveObject.m_animator;
        // The offset animation links back to both the curve object and the start component.
        curveObject._curveOffsetAnimation = p_go.AddComponent<CurveOffsetAnimation>();
        curveObject._curveOffsetAnimation.m_startAnimation = start;
        curveObject._curveOffsetAnimation.m_curveObject = curveObject;
        return p_go;
    }

    // Jumps to the other side after p_timer (again and again when looping).
    static GameObject Jump(GameObject p_go, float p_timer, bool p_loop)
    {
        var curveObject = p_go.GetComponent<CurveObject>();
        // For example, Cricket passes 2 without looping, so it swaps side once after 2; Bee passes
        // 1.5 with looping, so it swaps every 1.5.
        curveObject._timeTrigger = p_go.AddComponent<TimeTrigger>();
        curveObject._timeTrigger.m_timer = p_timer;
        curveObject._timeTrigger.m_loop = p_loop;
        curveObject._timeTrigger.m_event = new UnityEvent();
        // The trigger's event calls this piece's CurveObject.Swap.
        curveObject._timeTrigger.m_event.AddListener(curveObject.Swap);
        return p_go;
    }

    // Moves along the curve by itself (negative: toward the player).
    static GameObject Mover(GameObject p_go, float p_speed)
    {
        var curveObject = p_go.GetComponent<CurveObject>();
        curveObject.m_follower = p_go.AddComponent<CurveFollower>();
        // FlyMover gets -4 and so heads toward the player; FlySafeMover gets 2.
        curveObject.m_follower.m_speed = p_speed;
        // The result is already a prefab, so callers must not wrap it in Engine.Prefab again.
        return Engine.Prefab(p_go);
    }

    // Sends its mover when the player comes near.
    static GameObject Spawner(string p_name, GameObject p_mover)
    {
        var spawner = Add<CurveSpawner>(p_name);
        spawner.m_prefab = p_mover;
        // The spawner has its own CurveObject, separate from the mover's.
        spawner.m_curveObject = spawner.gameObject.AddComponent<CurveObject>();
        // It sends its mover at a trigger offset of 20.
        spawner.m_offsetTrigger = 20f;
        return Engine.Prefab(spawner.gameObject);
    }

    // The mission cards: the current mission with its claim button, and the wait for the next one.
    static void Missions(MissionStackDisplay p_display)
    {
        // The display is its own root.
        p_display.m_root = p_display.transform;
        p_display.m_title = Label("MissionTitle", p_display.transform);

        // The card is built at the scene root and only its prefab is kept.
        var card = Add<MissionDataDisplay>("MissionCard");
        card.m_content = Obj("Content", card.transform);
        Transform content = card.m_content.transform;
        card.m_description = Label("Mission", content);
        card.m_progression = Label("MissionProgress", content);
        card.m_progressionBar = Add<Image>("ProgressBar", content);
        card.m_reward = Label("Reward", content);
        card.m_claim = Btn("Claim", content, card.Claim);
        p_display.m_prefabMission = Engine.Prefab(card.gameObject);

        // SkipWait calls WatchAd on the timer.
        var timer = Add<NextMissionTimer>("NextMission");
        timer.m_text = Label("NextMissionTime", timer.transform);
        Btn("SkipWait", timer.transform, timer.WatchAd);
        p_display.m_prefabNextMissionTimer = Engine.Prefab(timer.gameObject);
    }

    // The popup for a special skin just unlocked: select it or close.
    static GameObject SkinUnlocked()
    {
        var display = Add<SkinSettingDisplay>("SkinUnlocked");
        GameObject go = display.gameObject;
        // The popup carries its own Canvas.
        go.AddComponent<Canvas>();
        var selection = go.AddComponent<SkinSelection>();
        var popup = go.AddComponent<Popup>();
        display.m_name = Label("UnlockedSkin", go.transform);
        display.m_rarity = Label("UnlockedRarity", go.transform);
        display.m_specialHint = Label("UnlockedHint", go.transform);
        Btn("Select", go.transform, selection.Select, popup.Close);
        Btn("Close", go.transform, popup.Close);
        return Engine.Prefab(go);
    }

    // The skin collection: one page per skin after the random page, swiped with the scroll snap.
    static GameObject CollectionPopup()
    {
        var collection = Add<Collection>("CollectionPopup");
        GameObject go = collection.gameObject;
        Transform root = go.transform;
        var popup = go.AddComponent<Popup>();

        // Pages half a screen apart, so a swipe of half a screen turns one page.
        int step = Screen.width / 2;
        GameObject scroll = Obj("Scroll", root);
        Rect(scroll, Screen.width, Screen.height);
        var snap = scroll.AddComponent<HorizontalScrollSnap>();
        snap.m_panelDimensions = new Vector2(step, Screen.height / 2);
        snap.PageStep = step;
        snap.m_threshold = 100f;
        // No ScrollRect is added here, so HorizontalScrollSnap must bring one; otherwise this is
        // null and the next line throws.
        var scrollRect = scroll.GetComponent<ScrollRect>();
        scrollRect.vertical = false;
        scrollRect.content = Rect(Obj("Pages", scroll.transform), Screen.width, Screen.height);
        // Scrolling is reported to the snap, which settles on a page.
        scrollRect.onValueChanged.AddListener(snap.OnValueChanged);
        collection.m_horizontalScrollSnap = snap;
        // Cells are created under the Pages content.
        collection.m_root = scrollRect.content;

        var cell = Add<SkinSettingDisplay>("Cell");
        Rect(cell.gameObject, step, step);
        cell.m_image = cell.gameObject.AddComponent<Image>();
        cell.m_displayUnknownState = true;
        // Skins in the unknown state are tinted mid-gray.
        cell.m_colorUnknownState = new Color(0.5f, 0.5f, 0.5f);
        collection.m_prefabCell = Engine.Prefab(cell.gameObject);
        GameObject random = Obj("RandomCell");
        Rect(random, step, step);
        Add<Image>("RandomIcon", random.transform);
        collection.m_prefabRandom = Engine.Prefab(random);

        // CollectionScreen leaves out Scroll, Skins, Skin and Close when it prints a page, so
        // renaming them adds them to its output.
        collection.m_counter = Label("Skins", root);
        collection.m_display = Add<SkinSettingDisplay>("Skin", root);
        collection.m_display.m_name = Label("SkinName", collection.m_display.transform);
        collection.m_display.m_rarity = Label("Rarity", collection.m_display.transform);
        collection.m_display.m_specialHint = Label("SkinHint", collection.m_display.transform);
        collection.m_random = Obj("RandomSkin", root);
        // The marker on the page of the skin just won.
        collection.m_new = Obj("New", root, false);
        collection.m_play = Btn("Play", root, collection.SelectSkin).gameObject;
        collection.m_share = Btn("ShareSkin", root, collection.m_display.Share).gameObject;
        collection.m_shareLocked = Obj("ShareLocked", root);
        collection.m_locked = Obj("Locked", root);
        // These panels start hidden, while the other lock panels start shown; Collection switches
        // them per page.
        collection.m_special = Obj("Special", root, false);
        collection.m_lockedFacebook = Obj("LockedFacebook", root);
        // Both Unlock buttons call the same Unlock. GameObject.Find by a bare name returns a
        // single active match, so Program's click reaches the one that is active.
        Btn("Unlock", collection.m_lockedFacebook.transform, collection.Unlock);
        collection.m_infoFacebook = Obj("InfoFacebook", root, false);
        collection.m_lockedGame = Obj("LockedGame", root);
        Btn("Unlock", collection.m_lockedGame.transform, collection.Unlock);
        collection.m_lockedGameIcon = Add<Image>("GameIcon", collection.m_lockedGame.transform);
        collection.m_infoDownloadGame = Obj("InfoDownloadGame", root, false);
        collection.m_infoRateGame = Obj("InfoRateGame", root, false);
        collection.m_lockedPay = Obj("LockedPay", root);
        Btn("Buy", collection.m_lockedPay.transform, collection.Pay);
        collection.m_lockedPrice = Label("Price", collection.m_lockedPay.transform);
        collection.m_lockedPayCurrency = Obj("LockedPayCurrency", root, false);
        Btn("BuyWithCurrency", collection.m_lockedPayCurrency.transform, collection.PayCurrency);
        collection.m_lockedCurrencyPrice = Label("CurrencyPrice", collection.m_lockedPayCurrency.transform);
        collection.m_doubleCurrency = Obj("DoubleCurrency", root, false);
        collection.m_doubleMinigame = Obj("DoubleMinigame", root, false);
        Btn("Close", root, popup.Close);
        // CollectionScreen gets the same snap, to notice page changes.
        go.AddComponent<CollectionScreen>().m_snap = snap;
        return Engine.Prefab(go);
    }

    // The game-over screen: final score, missions, screenshot preview, share and replay.
    static GameObject GameOver()
    {
        var go = Obj("GameOver");
        Transform root = go.transform;
        var score = Label("FinalScore", root).gameObject.AddComponent<ScoreDisplay>();
        score.m_text = score.GetComponent<Text>();
        score.m_autoUpdate = true;
        // The record marker starts hidden.
        score.m_newRecord = Obj("NewRecord", root, false);
        Missions(Add<MissionStackDisplay>("GameOverMissions", root));

        var replay = Btn("Replay", root).gameObject.AddComponent<LoadScene>();
        // The name must match the one Program registers, so Replay rebuilds this scene through
        // Build.
        replay.m_sceneName = "SceneGame";
        replay.GetComponent<Button>().onClick.AddListener(replay.Load);

        var preview = Add<ScreenshotController>("Preview", root);
        // The preview area is 400 by 700.
        preview.m_preview = Rect(preview.gameObject, 400f, 700f);
        // The preview root is the ShareScore button.
        preview.m_previewRoot = Btn("ShareScore", root, preview.ShareScore).transform;
        preview.m_image = Add<Image>("Screenshot", preview.transform);
        preview.m_scale = true;
        Btn("HidePreview", preview.transform, preview.Hide);
        // The share card is a camera-only prefab.
        var card = Obj("ShareCard");
        card.AddComponent<Camera>();
        preview.m_share = Engine.Prefab(card);
        return Engine.Prefab(go);
    }
}
