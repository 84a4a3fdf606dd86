/*
 * Static helpers for creating, cloning, parenting and destroying GameObjects and adding
 * components. The three shorter NewGameObject overloads all forward to the four-argument one. A
 * null component array selects the name-only constructor, and parenting keeps local transform
 * values.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MagneticScrollView
{
    public static class SafeOperations
    {
        public static GameObject NewGameObject(string name)
        {
            // An empty (not null) type array takes the components branch and adds nothing.
            return NewGameObject(name, null as Transform, new Type[0]);
        }

        public static GameObject NewGameObject(string name, Transform parent)
        {
            // A null array sends creation to the name-only GameObject constructor.
            return NewGameObject(name, parent, null as Type[]);
        }

        public static GameObject NewGameObject(string name, params Type[] components)
        {
            return NewGameObject(name, null as Transform, components);
        }

        public static GameObject NewGameObject(string name, Transform parent, params Type[] components)
        {
            GameObject newGo;

            if (components != null)
            {
                newGo = new GameObject(name, components);
            }
            else
            {
                newGo = new GameObject(name);
            }

            // A null parent leaves the object at the scene root. Passing false keeps local
            // position, rotation and scale rather than world placement.
            newGo.transform.SetParent(parent, false);
            return newGo;
        }

        public static GameObject Instantiate(GameObject target)
        {
            GameObject clone = GameObject.Instantiate<GameObject>(target);
            return clone;
        }

        public static GameObject Instantiate(GameObject target, Transform parent)
        {
            GameObject clone = Instantiate(target);
            // Same parenting rule as NewGameObject, applied after the clone exists.
            clone.transform.SetParent(parent, false);

            return clone;
        }

        public static void Destroy(UnityEngine.Object obj)
        {
            // Unity destroys the object at the end of the current frame, not immediately.
            UnityEngine.Object.Destroy(obj);
        }

        public static T SafeAddComponent<T> (this GameObject gameObject)
              where T : Component
        {
            T newComponent = gameObject.AddComponent<T>();

            return newComponent;
        }

    }
}
