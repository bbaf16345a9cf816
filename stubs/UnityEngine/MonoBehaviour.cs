// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts; coroutines run by the frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // The first step runs at once, as in Unity; the rest run from EngineHost's frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException(nameof(routine));
            if (m_destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineHost.s_coroutines.Add(c);
            c.Step();
            return c;
        }

        // Unity stops by name only the coroutines started by name, and the game starts none by name.
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this);
        }
    }
}
