using System.Collections.Generic;
using Obdevel;
using UnityEngine;

/// <summary>
/// The scene's sound player: clips are found by name in m_clips (a missing one plays nothing),
/// sounds go to m_sfx or the caller's source, music to m_music. The user's mute flags silence them.
/// The scene has no mixer effect, so EnableMixer has nothing to switch.
/// </summary>
public class AudioSystem : MonoBehaviour
{
    public List<AudioClip> m_clips = new List<AudioClip>();
    public AudioSource m_sfx;
    public AudioSource m_music;

    private static AudioSystem _instance;

    void Awake()
    {
        _instance = this;
    }

    static AudioClip Clip(string p_name)
    {
        return _instance == null ? null : _instance.m_clips.Find(c => c != null && c.name == p_name);
    }

    public static void PlaySFX(string p_name)
    {
        if (_instance != null)
        {
            PlaySFX(p_name, _instance.m_sfx, true);
        }
    }

    /// <summary>
    /// p_oneShot lets the sound overlap what the source plays; otherwise it replaces its clip.
    /// </summary>
    public static void PlaySFX(string p_name, AudioSource p_source, bool p_oneShot)
    {
        AudioClip clip = Clip(p_name);
        if (clip == null || p_source == null || Game.User.m_sfxMute)
        {
            return;
        }
        if (p_oneShot)
        {
            p_source.PlayOneShot(clip);
        }
        else
        {
            p_source.clip = clip;
            p_source.loop = false;
            p_source.Play();
        }
    }

    public static void PlaySFXLoop(string p_name, AudioSource p_source)
    {
        AudioClip clip = Clip(p_name);
        if (clip != null && p_source != null && !Game.User.m_sfxMute)
        {
            p_source.clip = clip;
            p_source.loop = true;
            p_source.Play();
        }
    }

    /// <summary>
    /// Music already playing goes on rather than restarting.
    /// </summary>
    public static void PlayMusic(string p_name)
    {
        AudioClip clip = Clip(p_name);
        AudioSource music = _instance == null ? null : _instance.m_music;
        if (clip != null && music != null && !(music.clip == clip && music.isPlaying))
        {
            music.clip = clip;
            music.loop = true;
            music.mute = Game.User.m_musicMute;
            music.Play();
        }
    }

    public static void EnableMixer(bool p_enable)
    {
    }
}

public class AudioMuteEvent
{
}
