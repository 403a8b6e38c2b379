using Obdevel;
using UnityEngine;

/// <summary>
/// The minigame's shared settings and state.
/// </summary>
public class MinigameSystem : MonoBehaviour
{
    /// <summary>
    /// Speed range of the skins crossing the screen, in units per second.
    /// </summary>
    public const float MinigameItemSpeedMin = 1.5f;
    public const float MinigameItemSpeedMax = 3f;

    public static int m_loopDisplay;

    /// <summary>
    /// True while some minigame skin is not owned yet.
    /// </summary>
    public static bool SkinAvailable()
    {
        return Game.Data.m_skins.Exists(s => s.m_availability == Availability.MiniGame && !Game.User.m_skins.Contains(s.m_id));
    }
}
