// Stand-in for UnityEngine.Transform: a real tree of children with plain stored position, scale and rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition, m_LocalScale = new Vector3(1, 1, 1);
        internal Quaternion m_Rotation = Quaternion.identity;

        internal Transform() { }

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (ReferenceEquals(value, m_Parent)) return;
                Vector3 p = position;
                Unlink();
                Link(value);
                position = p;
                Engine.Refresh(m_GameObject);
            }
        }

        internal void Unlink()
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Engine.s_Roots.Remove(m_GameObject);
            m_Parent = null;
        }

        internal void Link(Transform p)
        {
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (m_GameObject.m_Scene) Engine.s_Roots.Add(m_GameObject);
        }

        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        /// <summary>The child with this name, or the descendant at this path ("a/b/c").</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                    if (c.m_GameObject.name == part) { next = c; break; }
                t = next ?? Placeholder.GrowChild(t, part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// The rotation is kept as set and no parent's rotation is combined into it, while Unity's
        /// rotation is the world rotation built from the parents' rotations.
        /// </summary>
        public Quaternion rotation { get { return m_Rotation; } set { m_Rotation = value; } }
        /// <summary>The parents' positions plus the local one (scale and rotation of parents are not applied).</summary>
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public void Translate(Vector3 translation) { m_LocalPosition = m_LocalPosition + Quaternion.Rotate(m_Rotation, translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }
}
