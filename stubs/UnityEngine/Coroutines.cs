// Stand-in for Unity's coroutine types: Coroutine, WaitForSeconds, AsyncOperation, ResourceRequest.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal bool m_isDone;

        public bool isDone { get { return m_isDone; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset { get { return m_asset; } }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        readonly IEnumerator m_routine;
        object m_current;
        double m_waitStart;
        internal long m_frame = -1;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        // The scripts yield null (next frame) or a WaitForSeconds.
        internal bool Ready
        {
            get { return !(m_current is WaitForSeconds wait) || Engine.s_time + 1e-6 >= m_waitStart + wait.m_seconds; }
        }

        internal void MoveNext()
        {
            m_frame = Engine.s_frame;
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more) m_done = true;
            if (m_done) return;
            m_waitStart = Engine.s_time;
            m_current = m_routine.Current;
        }
    }
}
