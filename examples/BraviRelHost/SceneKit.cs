/*
 * Creates scene objects and components from code and fills their serialized fields before any
 * component wakes. Root makes a top-level object that starts switched off and records whether it
 * should end up active. Obj and the UI helpers hang children under it, and Add attaches a
 * component and writes its fields through Engine.SetField. A build ends with ActivateRoots, which
 * switches the recorded roots on and empties the shared list for the next build.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BraviRelHost
{
    /// <summary>
    /// Builds a scene's objects with their serialized fields as the editor would have saved them.
    /// Roots stay inactive until ActivateRoots, so every Awake sees its fields already set.
    /// </summary>
    public static class SceneKit
    {
        /// <summary>
        /// Every root made since the last ActivateRoots, paired with the active state it should
        /// get; being static, it carries over between builds until ActivateRoots empties it.
        /// </summary>
        private static readonly List<KeyValuePair<GameObject, bool>> m_roots = new List<KeyValuePair<GameObject, bool>>();

        public static GameObject Root(string name, bool active = true)
        {
            GameObject go = new GameObject(name);
            // Switched off at once so nothing added under it wakes early; the active argument only
            // decides what ActivateRoots does with it.
            go.SetActive(false);
            m_roots.Add(new KeyValuePair<GameObject, bool>(go, active));
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            T component = go.AddComponent<T>();
            // fields alternates name and value: Add<Text>(go, "m_Text", "hi") makes one SetField
            // call, and a trailing name with no value is skipped by the i + 1 bound.
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                Engine.SetField(component, (string)fields[i], fields[i + 1]);
            }
            return component;
        }

        public static Button Button(string name, GameObject parent, UnityAction onClick = null)
        {
            GameObject go = Obj(name, parent);
            Add<Image>(go);
            Button button = Add<Button>(go);
            if (onClick != null)
            {
                OnClick(button, onClick);
            }
            return button;
        }

        /// <summary>
        /// A listener set in the Inspector: it is part of the event's serialized calls, which
        /// RemoveAllListeners leaves in place.
        /// </summary>
        public static void OnClick(Button button, UnityAction onClick)
        {
            UnityEditor.Events.UnityEventTools.AddPersistentListener(button.onClick, onClick);
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            return Add<Text>(Obj(name, parent), "m_Text", text);
        }

        public static InputField Input(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            Add<Image>(go);
            return Add<InputField>(go);
        }

        public static Toggle Toggle(string name, GameObject parent, bool isOn = false)
        {
            GameObject go = Obj(name, parent);
            Add<Image>(go);
            Toggle toggle = Add<Toggle>(go);
            toggle.isOn = isOn;
            return toggle;
        }

        public static Image Image(string name, GameObject parent)
        {
            return Add<Image>(Obj(name, parent));
        }

        public static Sprite Sprite(string name)
        {
            Sprite sprite = new Sprite();
            sprite.name = name;
            return sprite;
        }

        public static void ActivateRoots()
        {
            // Iterates a copy and clears the shared list first, so a Root made by an Awake during
            // this loop lands in the fresh list and waits for the next call; destroyed roots
            // compare equal to null and are skipped, and roots made with active false stay off.
            List<KeyValuePair<GameObject, bool>> roots = new List<KeyValuePair<GameObject, bool>>(m_roots);
            m_roots.Clear();
            foreach (KeyValuePair<GameObject, bool> root in roots)
            {
                if (root.Key != null && root.Value)
                {
                    root.Key.SetActive(true);
                }
            }
        }
    }
}
