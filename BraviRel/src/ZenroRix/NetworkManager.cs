/*
 * Creates one AndroidNetwork at construction and exposes it only as NetworkContent through
 * GetCommand.
 */
using UnityEngine;

namespace ZenroRix
{
    public class NetworkManager
    {
        private NetworkContent m_androidNet;

        public NetworkManager()
        {
            m_androidNet = new AndroidNetwork();
        }

        public NetworkContent GetCommand
        {
            get
            {
                return m_androidNet;
            }
        }
    }
}
