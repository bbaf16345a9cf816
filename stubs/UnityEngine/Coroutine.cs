// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds (scaled time),
// WaitForFixedUpdate, AsyncOperation (nothing loads in the background here).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no isDone, progress or completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;
        object m_wait;
        int m_yieldFrame, m_fixedStep;
        double m_resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        // Runs the routine to its next yield and notes what it waits for. A yielded IEnumerator runs nested.
        internal void Step()
        {
            if (m_done)
                return;
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                m_done = true;
                return;
            }
            m_wait = m_routine.Current;
            m_yieldFrame = Time.frameCount;
            if (m_wait is WaitForSeconds w)
                m_resumeAt = Time.s_time + w.m_seconds;
            else if (m_wait is WaitForFixedUpdate)
                m_fixedStep = Time.s_fixedSteps;
            else if (m_wait is IEnumerator nested)
            {
                Coroutine child = new Coroutine(m_owner, nested);
                EngineHost.s_coroutines.Add(child);
                m_wait = child;
                child.Step();
            }
        }

        internal bool Ready(bool fixedPhase)
        {
            if (m_wait is WaitForFixedUpdate)
                return fixedPhase && Time.s_fixedSteps > m_fixedStep;
            if (fixedPhase)
                return false;
            if (m_wait is WaitForSeconds)
                return Time.s_time >= m_resumeAt - 1e-6;
            if (m_wait is Coroutine child)
                return child.m_done;
            // Anything else yielded, an AsyncOperation included, resumes next frame; Unity waits
            // until an AsyncOperation is done.
            return Time.frameCount > m_yieldFrame;
        }
    }
}
