using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

/// <summary>
/// Tells which reward or action an ad request is for.
/// </summary>
public enum AdType
{
	// Ad to get free Currency.
	Currency,
	// Ad to have 3 more tries when you lose.
	HookRetry,
	// Ad to display when you want a new mission.
	NewMission,
	// Ad to replace a mission.
	ReplaceMission,
	// Ad to get a double reward for mission or gift.
	DoubleReward


}
