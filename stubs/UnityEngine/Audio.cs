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
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;

        public void Play()
        {
            if (clip == null)
                return;
            Write("play ", clip, volume);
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
            Host.Out.WriteLine(what + played.name + " volume " + v.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }
}
