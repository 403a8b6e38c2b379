// SceneMinigame as the Unity scene holds it: the systems, the hook, the tap target and the skin prefab that crosses the screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneGame;

public static class SceneMinigame
{
    public static void Build()
    {
        Systems("MusicMinigame", "Catch", "Win", "Lose");
        // The minigame's controller takes the taps.
        var system = Add<MinigameSystem>("TouchArea");
        system.gameObject.AddComponent<MinigameView>();
        system.m_hook = Tr("Hook");
        system.m_hook.position = new Vector3(0f, 5f, 0f);

        // A skin walking across: its display, shadow and particles, and the "new" marker that follows it.
        var skin = Add<MinigameSkin>("MinigameSkin");
        // The ground the skins walk on, where the hook stops.
        skin.transform.position = new Vector3(0f, -5f, 0f);
        skin.m_transform = skin.transform;
        skin.m_root = Tr("Root", skin.transform);
        skin.m_animator = skin.gameObject.AddComponent<Animator>();
        skin.m_skinDisplay = skin.m_root.gameObject.AddComponent<SkinDisplay>();
        skin.m_skinDisplay.m_shells = new List<SpriteRenderer> { Add<SpriteRenderer>("Shell", skin.m_root) };
        skin.m_skinDisplay.m_eyes = new List<SpriteRenderer> { Add<SpriteRenderer>("EyeLeft", skin.m_root), Add<SpriteRenderer>("EyeRight", skin.m_root) };
        skin.m_skinDisplay.m_images = new List<Image>();
        skin.m_shadow = Add<SpriteRenderer>("Shadow", skin.transform);
        skin.m_particles = new List<ParticleSystem> { Add<ParticleSystem>("Particles", skin.m_root) };
        GameObject marker = Obj("New");
        marker.AddComponent<FollowTarget>().m_offset = Vector3.up;
        skin.m_new = Engine.Prefab(marker);
        system.m_prefabSkin = Engine.Prefab(skin.gameObject);
    }
}
