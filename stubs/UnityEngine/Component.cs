// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the parts attached to a GameObject, their
// enabled flag and the lifecycle messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) sent to them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        readonly GameObject m_gameObject;

        protected Component()
        {
            m_gameObject = GameObject.s_constructing;
            if (m_gameObject == null)
            {
                // As in Unity, a component made with 'new' belongs to no GameObject and counts as null.
                Debug.LogWarning("You are trying to create a " + GetType().Name + " using the 'new' keyword. This is not allowed.");
                m_destroyed = true;
            }
        }

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken, m_onEnabled, m_started;

        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (!m_awoken || !gameObject.activeInHierarchy)
                    return;
                if (value)
                    Activate();
                else if (m_onEnabled)
                {
                    m_onEnabled = false;
                    Send("OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }

        // Awake once the GameObject is active, then OnEnable while enabled (Unity's order per component).
        internal void Activate()
        {
            if (m_destroyed || !gameObject.activeInHierarchy)
                return;
            if (!m_awoken)
            {
                m_awoken = true;
                Send("Awake");
            }
            if (m_enabled && !m_onEnabled && !m_destroyed && gameObject.activeInHierarchy)
            {
                m_onEnabled = true;
                Send("OnEnable");
            }
        }

        // Calls the message method (any access level) if the script declares one; an exception is logged and
        // the run goes on, as in Unity. An IEnumerator Start runs as a coroutine.
        internal void Send(string message, params object[] args)
        {
            MethodInfo m = FindMessage(GetType(), message, args.Length);
            if (m == null)
                return;
            try
            {
                object r = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator routine && this is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            MethodInfo found;
            if (s_messages.TryGetValue((type, message + "/" + argCount), out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    x => x.Name == message && x.GetParameters().Length == argCount);
            s_messages[(type, message + "/" + argCount)] = found;
            return found;
        }
    }
}
