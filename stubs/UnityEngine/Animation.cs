// Stand-in for UnityEngine.Animation and Animator (no animation runs): they remember what was played or
// triggered, for the host and tests to read (Played, Triggers).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        readonly List<string> m_played = new List<string>();

        public IReadOnlyList<string> Played { get { return m_played; } }

        public bool Play(string animation)
        {
            m_played.Add(animation);
            return true;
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
