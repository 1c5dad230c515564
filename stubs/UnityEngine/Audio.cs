// Plain stand-in for part of the Unity engine: AudioClip and AudioSource. No sound is made; plays
// are written as lines to Host.Out.
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }

        public static AudioClip Create(string name)
        {
            return new AudioClip(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        // A looping source is reported as music.
        public void Play()
        {
            if (clip == null)
                return;
            isPlaying = true;
            Write(loop ? "play music " : "play ", clip, volume);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            Write("play ", clip, volume * volumeScale);
        }

        void Write(string what, AudioClip played, float v)
        {
            Host.Out.WriteLine(what + played.name + " volume " + v.ToString("0.##", CultureInfo.InvariantCulture) + (mute ? " (muted)" : ""));
        }
    }
}
