// Stand-in for UnityEngine.AudioClip and AudioSource: the speaker prints "[Sound] <clip>" for what it plays.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // A blank clip that only has a name (the host's placeholder for a sound asset).
        public AudioClip(string name)
        {
            m_name = name;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float minDistance { get; set; } = 1f;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip == null)
                return;
            Console.WriteLine("[Sound] " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip != null)
                Console.WriteLine("[Sound] " + clip.name);
        }

        public void Stop()
        {
        }
    }
}
