// Stand-in for UnityEngine.Object: names, Destroy/DontDestroyOnLoad/Instantiate/FindObjectOfType and Unity's
// null-like test (a destroyed object equals null and is false).
using System;

namespace UnityEngine
{
    public class Object
    {
        internal string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.m_name : m_name; }
            set { if (this is Component c) c.gameObject.m_name = value; else m_name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && m_destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Unity destroys at the end of the current frame; outside a frame (scene build, host code) at once.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineHost.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go))
                return;
            if (go.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            go.m_dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.s_objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Clones a GameObject (or a component's GameObject) with its children and its components' serialized fields.
        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return EngineHost.Clone(go);
            if (original is Component c)
            {
                GameObject clone = EngineHost.Clone(c.gameObject);
                return clone.m_components[c.gameObject.m_components.IndexOf(c)];
            }
            // A plain Object is copied field by field, so its reference fields are shared with the
            // original, where Unity copies the serialized data.
            Object copy = (Object)original.MemberwiseClone();
            copy.m_name = original.m_name + "(Clone)";
            return copy;
        }
    }
}
