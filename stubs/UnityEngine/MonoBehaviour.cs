// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts; coroutines run by the frame loop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // The first step runs at once, as in Unity; the rest run from EngineHost's frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Start(routine, null);
        }

        // Only coroutines started by name can be stopped by name (Unity's rule).
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = null;
            for (Type t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Start((IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineHost.s_coroutines)
                if (c.m_owner == this && c.m_methodName == methodName)
                    c.m_done = true;
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this);
        }

        Coroutine Start(IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new ArgumentNullException(nameof(routine));
            if (m_destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            EngineHost.s_coroutines.Add(c);
            c.Step();
            return c;
        }
    }
}
