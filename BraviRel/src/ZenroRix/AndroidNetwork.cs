/*
 * Reads the joined network's name and join state from the same Java class AndroidBluetooth uses.
 * Because the constructor also calls that class's Initialize, creating both wrappers runs
 * Initialize twice.
 */
using UnityEngine;

namespace ZenroRix
{
    public class AndroidNetwork : NetworkContent
    {
        private AndroidJavaClass m_androidJavaClass;
        private AndroidJavaObject instance
        {
            get
            {
                return m_androidJavaClass.GetStatic<AndroidJavaObject>("instance");
            }
        }

        private readonly string m_functionNmae_GetNetworkName = "GetNetworkName";
        private readonly string m_functionNmae_IsJoin = "IsJoin";

        public AndroidNetwork()
        {
            m_androidJavaClass = new AndroidJavaClass("com.calrano.zenrorix.NativeClass");
            m_androidJavaClass.CallStatic("Initialize");
        }

        /// <summary>
        /// Returns whatever string the Java method gives back.
        /// </summary>
        public string GetNetworkName()
        {
            return m_androidJavaClass.CallStatic<string>(m_functionNmae_GetNetworkName);
        }

        public bool IsJoin()
        {
            return m_androidJavaClass.CallStatic<bool>(m_functionNmae_IsJoin);
        }
    }
}
