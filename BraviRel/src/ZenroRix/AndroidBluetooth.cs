/*
 * Calls Bluetooth functions in a Java class through Unity's JNI bridge. The constructor loads the
 * class and runs its static Initialize. Each method then calls a static Java method whose name is
 * held in a readonly string, so those strings must match the Java method names exactly.
 */
using UnityEngine;

namespace ZenroRix
{
    public class AndroidBluetooth : BluetoothContent
    {
        private AndroidJavaClass m_androidJavaClass;
        private AndroidJavaObject instance
        {
            get
            {
                return m_androidJavaClass.GetStatic<AndroidJavaObject>("instance");
            }
        }

        private readonly string m_functionNmae_StartBT = "StartBT";
        private readonly string m_functionNmae_SettingsBT = "SettingsBT";
        private readonly string m_functionNmae_IsAvailableBT = "IsAvailableBT";
        private readonly string m_functionNmae_IsEnabledBT = "IsEnabledBT";

        public AndroidBluetooth()
        {
            m_androidJavaClass = new AndroidJavaClass("com.calrano.zenrorix.NativeClass");
            // Runs once per wrapper. Creating several wrappers calls Initialize again each time.
            m_androidJavaClass.CallStatic("Initialize");
        }

        public void StartBT()
        {
            m_androidJavaClass.CallStatic(m_functionNmae_StartBT);
        }

        public void SettingsBT()
        {
            m_androidJavaClass.CallStatic(m_functionNmae_SettingsBT);
        }

        public bool IsAvailableBT()
        {
            // The bool comes straight back from the Java call.
            return m_androidJavaClass.CallStatic<bool>(m_functionNmae_IsAvailableBT);
        }

        public bool IsEnabledBT()
        {
            return m_androidJavaClass.CallStatic<bool>(m_functionNmae_IsEnabledBT);
        }
    }
}
