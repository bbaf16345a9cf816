// Stand-in for UnityEngine.Animation and Animator (no animation runs): they remember what was played or
// triggered, for the host and tests to read (Played, Triggers).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        readonly List<string> m_played = new List<string>();

        public IReadOnlyList<string> Played { get { return m_played; } }

        // Playing one clip stops the one before.
        public bool Play(string animation)
        {
            m_played.Add(animation);
            return true;
        }

        public bool IsPlaying(string name)
        {
            return m_played.Count > 0 && m_played[m_played.Count - 1] == name;
        }
    }

    public sealed class Animator : Behaviour
    {
        readonly List<string> m_triggers = new List<string>();

        public IReadOnlyList<string> Triggers { get { return m_triggers; } }

        public void SetTrigger(string name)
        {
            m_triggers.Add(name);
        }
    }
}
