// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, AsyncOperation, ResourceRequest.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;

        public bool isDone { get { return m_isDone; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset { get { return m_asset; } }
    }

    public sealed class Coroutine : YieldInstruction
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

        internal bool Ready
        {
            get
            {
                if (m_current is WaitForSeconds wait) return Engine.s_time + 1e-6 >= m_waitStart + wait.m_seconds;
                if (m_current is AsyncOperation operation) return operation.isDone;
                if (m_current is Coroutine inner) return inner.m_done;
                return true;
            }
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
            object current = m_routine.Current;
            if (current is IEnumerator nested) current = Engine.StartCoroutine(m_owner, nested);
            m_waitStart = Engine.s_time;
            m_current = current;
        }
    }
}
