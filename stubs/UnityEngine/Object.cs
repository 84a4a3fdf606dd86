// Stand-in for UnityEngine.Object: name, Unity's "fake null", Destroy, Instantiate, FindObjectOfType.
using System;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return !IsNull(obj); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DestroyObject(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            // For a child object the root is marked instead, whereas Unity applies
            // DontDestroyOnLoad only to root objects and just logs a warning for a child.
            go.m_keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
    }
}
