// Stand-in for UnityEngine.Transform: parent/children, local and world position and scale (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        internal Vector3 lossyScale
        {
            // Internal here, though Unity exposes lossyScale publicly; it is the product of the
            // local scales up the chain.
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            // World position is the parent's position plus its world scale times localPosition;
            // unlike Unity, rotation never enters.
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent == null ? value : Divide(value - m_parent.position, m_parent.lossyScale); }
        }

        // As Unity's parent setter: keeps the world position and scale; (de)activation follows the new parent.
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        internal void SetParent(Transform p, bool keepWorld)
        {
            if (p == m_parent)
                return;
            for (Transform t = p; t != null; t = t.m_parent)
                if (t == this)
                {
                    Debug.LogError("Cannot make a GameObject a child of itself.");
                    return;
                }
            Vector3 worldPos = position, worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null)
                p.m_children.Add(this);
            if (keepWorld)
            {
                position = worldPos;
                localScale = p == null ? worldScale : Divide(worldScale, p.lossyScale);
            }
            bool now = gameObject.activeInHierarchy;
            if (was && !now)
                EngineHost.Deactivate(gameObject);
            else if (!was && now)
                EngineHost.Wake(gameObject);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
