using System.Collections;
using System.Collections.Generic;
using Obdevel;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The minigame's shared settings and state, and the scene's controller: it takes the price,
/// sends skins not yet owned across, and a tap lowers the hook onto the one under it.
/// </summary>
public class MinigameSystem : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Speed range of the skins crossing the screen, in units per second.
    /// </summary>
    public const float MinigameItemSpeedMin = 1.5f;
    public const float MinigameItemSpeedMax = 3f;

    public static int m_loopDisplay;

    public GameObject m_prefabSkin;
    public Transform m_hook;
    public int m_itemCount = 3;
    public float m_hookSpeed = 10f;
    // A skin within this x distance of the hook when it reaches the ground is caught (twice as far with the DoubleMinigame skin).
    public float m_catchDistance = 1f;

    private List<MinigameSkin> _skins = new List<MinigameSkin>();
    private bool _fishing;

    /// <summary>
    /// True while some minigame skin is not owned yet.
    /// </summary>
    public static bool SkinAvailable()
    {
        return Game.Data.m_skins.Exists(s => s.m_availability == Availability.MiniGame && !Game.User.m_skins.Contains(s.m_id));
    }

    private void Start()
    {
        Game.User.m_currency -= Game.Data.m_priceMinigame;
        Game.User.m_minigameCount++;
        NotificationSystem.Publish(new CurrencyUpdateEvent());
        NotificationSystem.Publish(new MinigameStartEvent());
        AudioSystem.PlayMusic("MusicMinigame");

        // Each item a different skin; the draw falls back to an owned skin once none is left.
        var exclude = new List<int>();
        for(int i = 0; i < m_itemCount; i++) {
            SkinSetting skin = RandomSkin.GetRandom(true, true, exclude);
            if(Game.User.m_skins.Contains(skin.m_id)) {
                break;
            }
            exclude.Add(skin.m_id);
            MinigameSkin item = Instantiate(m_prefabSkin).GetComponent<MinigameSkin>();
            item.SetSetting(skin);
            _skins.Add(item);
        }
    }

    public void OnPointerDown(PointerEventData p_event)
    {
        if(!_fishing) {
            _fishing = true;
            StartCoroutine(Fish());
        }
    }

    /// <summary>
    /// Down to the skins' ground, the catch or the miss, back up, then back to SceneGame.
    /// </summary>
    private IEnumerator Fish()
    {
        float top = m_hook.position.y;
        yield return MoveHook(m_prefabSkin.transform.position.y);

        MinigameSkin caught = _skins.Find(s => Mathf.Abs(s.m_transform.position.x - m_hook.position.x) < m_catchDistance * (Game.User.m_skins.Contains((int)SpecialSkin.DoubleMinigame) ? 2f : 1f));
        if(caught != null) {
            caught.Catch(m_hook);
            AudioSystem.PlaySFX("Catch");
            Game.User.m_newSkin = caught.m_setting.m_id;
            Game.AddSkin(caught.m_setting);
            NotificationSystem.Publish(new NewSkinEvent(SkinUnlockType.Minigame, caught.m_setting.m_id));
        } else {
            Game.User.m_minigameFailCount++;
            Game.SaveUser();
        }

        yield return MoveHook(top);
        AudioSystem.PlaySFX(caught != null ? "Win" : "Lose");
        SceneSystem.Load("SceneGame");
    }

    private IEnumerator MoveHook(float p_y)
    {
        Vector3 target = new Vector3(m_hook.position.x, p_y, m_hook.position.z);
        while(m_hook.position != target) {
            m_hook.position = Vector3.MoveTowards(m_hook.position, target, m_hookSpeed * Time.deltaTime);
            yield return null;
        }
    }
}
