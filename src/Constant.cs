using UnityEngine;

/// <summary>
/// The numeric value is used as a prefab index: ObstacleController takes m_obstacles[value - 1].
/// None must stay 0, and new types must match the list order.
/// </summary>
public enum ObstacleType
{
	None,
	Spike,
	LadyBug,
	Cricket,
	Fly,
	FlySafe,
	Bee,
	BeeSafe,
	Currency,
	Bonus,
}

public enum BonusState
{
	NoBonus,
	Bonus,
	BonusWillEnd,
	BonusEnd

}

public enum CurvePosType
{
	Center,
	Left,
	Right,
}

public enum PatternDifficulty
{
	VeryEasy,
	Easy,
	Medium,
	Hard,
	VeryHard
}

public enum FadeMode
{
	In,
	Out
}

public enum InfoType
{
	None,
	Message,
	Mission
}

public enum InfoIcon
{
	None,
	Success,
	Fail
}

public enum MuteType
{
	SFX,
	Music
}

/// <summary>
/// Define how a mission is processed.
/// </summary>
public enum MissionType
{
	// Mission will be completed at the end of the session.
	Global,
	// Mission will be checked during the session.
	Session,
	// Timer start with the mission, if session is stop, timer is paused.
	SessionWithTimer,
}

/// <summary>
/// Used to specify if the skin is unlock based on minigame or special.
/// </summary>
public enum SkinUnlockType
{
	Minigame,
	Promotion,
	Special,
	Pay,
	PayOrCurrency
}

public enum Availability
{
	MiniGame,
	Special,
	Facebook,
	PromotedGame,
	Pay,
	RateGame,
	PayCurrency
}

public enum Rarity
{
	Common,
	Rare,
	Legendary,
	Special
}

public enum DoubleRewardType
{
	Gift,
	Mission
}

public enum MissionGoal
{
	Survive,
	Score,
	Travel,
	DodgeSpike,
	Collect,
	DestroySpike,
	DestroyBugs,
	DodgeBugs,
}

/// <summary>
/// Only Game lets the level timeline run; Pause and Resuming both freeze it.
/// </summary>
public enum PauseState
{
	Game,
	Pause,
	Resuming
}

public enum PreviewState
{
	Hide,
	Idle,
	AnimationAppear,
	AnimationHide
}

public enum SpecialSkin
{
	/// <summary>
	/// Each entry's number is set explicitly, not by its position.
	/// </summary>
	Share = 33,
	Gift =	34,
	Currency = 35,
	Fail = 36,
	Dead = 37,
	Mission = 38,
	Ad = 39,
	PlayTime = 40,
	DoubleCurrency = 45,
	DoubleMinigame = 46
}
// GA Manager.
public static class GAKey
{
	// Dimensions.

	public const int DimMinigameCount = 1;
	public const int DimSkinCount = 2;
	public const int DimMissionCount = 3;
	public const int DimGiftCount = 4;
	public const int DimGameCount = 5;
	public const int DimGameTimeCount  = 6;
	public const int DimAdCount  = 7;
	public const int DimSkinSelected  = 8;
	public const int DimBestScore = 9;
	public const int DimScore = 10;
	public const int DimCurrencyGrab = 11;
	public const int DimItem = 12;

	// Metrics.

	public const int MetScore = 8;
	/// <summary>
	/// Metric numbers start at 8 and share values with dimensions 8 to 11, so the two kinds must
	/// not be mixed.
	/// </summary>
	public const int MetCurrencyGrab = 9;
	public const int MetItem = 10;
	public const int MetPurchase = 11;
}

public static class GPGSIds
{
	public const string leaderboard_best_score = "YOUR_LEADERBOARD_ID";
}
