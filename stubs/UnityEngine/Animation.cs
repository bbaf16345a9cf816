// Stand-in for UnityEngine.Animation and Animator (no animation runs): Animation remembers what was played, for
// the host and tests to read (Played); an Animator's trigger has no animation to start.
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
        public void SetTrigger(string name)
        {
        }
    }
}
