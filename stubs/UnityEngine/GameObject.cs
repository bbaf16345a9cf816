// Stand-in for UnityEngine.GameObject: components, hierarchy activation, tag, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [ThreadStatic] internal static GameObject s_constructing;

        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroy;
        readonly Transform m_transform;

        /// <summary>
        /// Any string is accepted here, unlike Unity, where setting a tag that is not defined in
        /// the project throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            m_name = name;
            EngineHost.s_objects.Add(this);
            m_transform = (Transform)AddComponent(typeof(Transform));
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                    return false;
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A call on a destroyed object is ignored here; Unity throws
            // MissingReferenceException.
            if (m_destroyed || value == m_activeSelf)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was && !now)
                EngineHost.Deactivate(this);
            else if (!was && now)
                EngineHost.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c;
            s_constructing = this;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                s_constructing = null;
            }
            m_components.Add(c);
            if (c is Behaviour b)
                EngineHost.Wake(b);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components)
                if (c is T t)
                    list.Add(t);
            foreach (Transform child in go.m_transform.m_children)
                Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        // Active objects only, as in Unity.
        public static GameObject Find(string name)
        {
            // A name containing '/' is matched whole here, while Unity reads it as a path through
            // the hierarchy.
            return EngineHost.s_objects.Find(g => g.activeInHierarchy && g.m_name == name);
        }
    }
}
