// Stand-in for UnityEngine.GameObject: components, active flag, hierarchy through its RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_live;   // in the scene: not a prefab template nor a copy being made
        internal bool m_keep;   // DontDestroyOnLoad
        readonly RectTransform m_transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = AddComponent<RectTransform>();
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }

        /// <summary>
        /// Every object here gets a RectTransform, even outside any UI, whereas Unity gives a new
        /// GameObject a plain Transform, so a cast to RectTransform succeeds here and would fail in
        /// Unity.
        /// </summary>
        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActiveChanged(this, before);
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_gameObject = this;
            m_components.Add(component);
            if (m_live && activeInHierarchy) Engine.Enliven(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
                if (c is T t) list.Add(t);
            foreach (Transform child in go.m_transform.m_children)
                Collect(child.gameObject, includeInactive, list);
        }
    }
}
