// Stand-in for the Unity engine, only what the game's scripts use: sound sources and clips. A
// source keeps the clips it played, for the host to read in place of the speakers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            if (clip)
                played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip)
                played.Add(clip);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
