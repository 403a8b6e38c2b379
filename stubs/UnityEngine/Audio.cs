// Stand-in for Unity's audio: sources, listener and clips keep their state and play nothing.
namespace UnityEngine {
    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop, mute;
        bool _playing, _paused;

        /// <summary>
        /// This stays true until Stop or Pause, even without loop. In Unity it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying => _playing;

        public void Play() {
            _playing = true;
            _paused = false;
        }

        public void PlayOneShot(AudioClip p_clip) { }

        public void Stop() {
            _playing = false;
            _paused = false;
        }

        public void Pause() {
            if(_playing) {
                _playing = false;
                _paused = true;
            }
        }

        public void UnPause() {
            if(_paused) {
                _playing = true;
                _paused = false;
            }
        }
    }

    public class AudioListener : Behaviour { }
}
