/*
 * Adds a DBConnection component to the given GameObject so its coroutines run there, and exposes
 * it as MemberContent.
 */
using UnityEngine;

namespace ZenroRix
{
    public class MemberManager
    {
        private MemberContent m_memberContent;

        public MemberManager(GameObject obj)
        {
            m_memberContent = obj.AddComponent(typeof(DBConnection)) as DBConnection;
        }

        public MemberContent GetCommand
        {
            get
            {
                return m_memberContent;
            }
        }
    }
}
