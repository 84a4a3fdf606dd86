// Stand-in for UnityEngine.Transform and RectTransform: hierarchy with sibling order, local/world placement.
// Nothing is drawn: a parent's rotation and scale are not applied to its children's world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : Add(m_parent.position, m_localPosition); }
            set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            // World angles are the parent's and the local Euler angles added axis by axis, whereas
            // Unity composes rotations as quaternions, so the results differ once more than one
            // axis turns: a parent at (90, 0, 0) and a child at (0, 90, 0) read (90, 90, 0) here.
            get { return m_parent == null ? localEulerAngles : Add(m_parent.eulerAngles, localEulerAngles); }
            set { localEulerAngles = m_parent == null ? value : value - m_parent.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index) { return m_children[index]; }

        public void SetAsLastSibling()
        {
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == null) parent = null;
            if (ReferenceEquals(parent, m_parent)) return;
            for (Transform t = parent; t != null; t = t.m_parent)
                if (ReferenceEquals(t, this)) return;
            Vector3 worldPosition = position, worldAngles = eulerAngles;
            bool before = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null) parent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldAngles;
            }
            Engine.ActiveChanged(gameObject, before);
        }

        /// <summary>
        /// Unlike Unity, whose Translate works in the object's own space by default and so turns
        /// the step by its rotation, the translation is added straight to localPosition; Rotate
        /// below likewise adds Euler angles instead of composing rotations.
        /// </summary>
        public void Translate(Vector3 translation) { m_localPosition = Add(m_localPosition, translation); }

        public void Rotate(Vector3 eulers) { localEulerAngles = Add(localEulerAngles, eulers); }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        internal virtual void CopyFrom(Transform other)
        {
            m_localPosition = other.m_localPosition;
            m_localRotation = other.m_localRotation;
            m_localScale = other.m_localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// These four are independent stored values here, whereas in Unity setting sizeDelta or the
        /// offsets changes the others through the anchors.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 offsetMax { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Only sizeDelta is used, centred on the origin, so anchors and pivot have no effect,
        /// unlike Unity, where rect depends on them.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            RectTransform rt = (RectTransform)other;
            anchoredPosition = rt.anchoredPosition;
            offsetMax = rt.offsetMax;
            offsetMin = rt.offsetMin;
            sizeDelta = rt.sizeDelta;
        }
    }
}
