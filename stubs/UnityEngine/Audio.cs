// Stand-in for the Unity engine (UnityEngine): audio clips and audio sources (silent; only their timing is kept).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        int _samples;
        int _frequency;

        AudioClip() { }

        public float length { get { return _frequency > 0 ? (float)_samples / _frequency : 0f; } }

        // A blank clip of lengthSamples samples at frequency samples a second.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, _samples = lengthSamples, _frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip _clip;
        [SerializeField] float _volume = 1f;
        [SerializeField] float _pitch = 1f;
        [SerializeField] bool _loop;

        // What is sounding, in real time (Time.realtimeSinceStartup).
        bool _playing;
        float _clipEnd;
        float _oneShotEnd = float.NegativeInfinity;

        // A new clip stops the one playing, as in Unity.
        public AudioClip clip { get { return _clip; } set { if (_clip != value) _playing = false; _clip = value; } }
        public float volume { get { return _volume; } set { _volume = Math.Clamp(value, 0f, 1f); } }
        public float pitch { get { return _pitch; } set { _pitch = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }

        public bool isPlaying
        {
            get
            {
                float now = Time.realtimeSinceStartup;
                if (_playing && _clip != null && (_loop || now < _clipEnd)) return true;
                return now < _oneShotEnd;
            }
        }

        // When a clip of this length, started now at the current pitch, stops sounding.
        float EndOf(AudioClip clip)
        {
            return _pitch == 0f ? float.PositiveInfinity : Time.realtimeSinceStartup + clip.length / Math.Abs(_pitch);
        }

        bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        public void Play()
        {
            if (!CanPlay()) return;
            _playing = _clip != null;
            if (_playing) _clipEnd = EndOf(_clip);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            if (!CanPlay()) return;
            _oneShotEnd = Math.Max(_oneShotEnd, EndOf(clip));
        }

        public void Stop()
        {
            _playing = false;
            _oneShotEnd = float.NegativeInfinity;
        }

        // A disabled source stops, as in Unity.
        void OnDisable()
        {
            Stop();
        }
    }
}
