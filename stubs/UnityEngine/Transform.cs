// Engine stand-in (Unity): Transform and RectTransform — hierarchy, Find, GetChild, sibling order, position and scale.
// Positions add up along the parents (no rotation or scale in between); every GameObject's transform is a RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Quaternion localRotation { get; set; }

        public Transform()
        {
            localScale = Vector3.one;
            localRotation = Quaternion.identity;
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public void Translate(Vector3 translation) { localPosition += translation; }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Link(parent);
            if (worldPositionStays) position = world;
            EngineHost.RefreshTree(gameObject);
        }

        internal void Link(Transform parent)
        {
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        // a placeholder makes the children it is asked for
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && children.Count <= index) EngineHost.Child(gameObject, "Child" + children.Count);
            // An index past the last child of an object that is not a placeholder throws the
            // list's ArgumentOutOfRangeException, whereas Unity throws a UnityException saying the
            // transform child is out of bounds.
            return children[index];
        }

        // a name or a path of names joined by '/'
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { found = c; break; }
                if (found == null && t.gameObject.placeholder) found = EngineHost.Child(t.gameObject, part).transform;
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
        }

        // by index, as Unity does, so children may be destroyed or added while iterating
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++) yield return GetChild(i);
        }

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The rect is built from sizeDelta and pivot alone; there are no anchors, whereas Unity's
        /// rect also depends on the parent's size when the anchors are apart.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            RectTransform r = (RectTransform)t;
            sizeDelta = r.sizeDelta;
            pivot = r.pivot;
        }
    }
}
