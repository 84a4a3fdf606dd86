// Stand-in for UnityEngine.Events (UnityAction, UnityEvent) and the editor's UnityEventTools that wires Inspector listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners set in the Inspector (persistent) come first and survive RemoveAllListeners; runtime ones follow.
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_persistent = new List<Delegate>();
        internal readonly List<Delegate> m_calls = new List<Delegate>();

        public void RemoveAllListeners() { m_calls.Clear(); }

        internal Delegate[] Listeners()
        {
            List<Delegate> all = new List<Delegate>(m_persistent);
            all.AddRange(m_calls);
            return all.ToArray();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_calls.Add(call); }

        internal void Invoke()
        {
            foreach (Delegate call in Listeners()) ((UnityAction)call)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Listeners()) ((UnityAction<T0>)call)(arg0);
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.m_persistent.Add(call); }
    }
}
