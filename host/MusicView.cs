// The music as the screen shows it: prints the clip the scene's music source plays when it starts another.
using System;
using UnityEngine;

public class MusicView : MonoBehaviour
{
    private AudioSource _music;
    private AudioClip _clip;

    private void Start()
    {
        _music = GetComponent<AudioSource>();
    }

    private void LateUpdate()
    {
        if(_music.isPlaying && _music.clip != _clip) {
            _clip = _music.clip;
            Console.WriteLine("Music: " + _clip.name);
        }
    }
}
