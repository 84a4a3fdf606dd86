/*
 * Bridges to a Java Thinkgear plugin through Unity's JNI classes. Static plugin methods supply the
 * connection state and readings, while the plugin's singleton object receives the Initialize,
 * SendData and delete calls. GetMindData polls five readings per call into the MindDataType given
 * at construction, parsing the EEG band string with DataConversion. ZenroRixManager calls it every
 * frame while the plugin reports a connection.
 */
using UnityEngine;

namespace ZenroRix
{
    public class ThinkgearAndroid : ThinkgearContent
    {
        private AndroidJavaClass m_pluginClass;
        private AndroidJavaObject m_pluginInstance;

        private MindData.MindDataType m_mindDataType;
        private readonly string m_functionNmaeRAW = "GetMindData_RAW";
        private readonly string m_functionNmaePoolSig = "GetMindData_PoolSig";
        private readonly string m_functionNmaeAtt = "GetMindData_Att";
        private readonly string m_functionNmaeMed = "GetMindData_Med";
        private readonly string m_functionNmaeEEG = "GetMindData_EEG";

        /// <summary>
        /// Fetches the plugin singleton once per wrapper through the static getInstance.
        /// </summary>
        public ThinkgearAndroid(MindData.MindDataType mindDataType)
        {
            if (m_pluginClass == null)
                m_pluginClass = new AndroidJavaClass("com.calrano.thinkgeartest.ThinkgearPlugins");
            if (m_pluginInstance == null)
                m_pluginInstance = m_pluginClass.CallStatic<AndroidJavaObject>("getInstance");

            m_mindDataType = mindDataType;
        }

        public bool GetConnectionStates()
        {
            // Called on the Java class, not the singleton object.
            return m_pluginClass.CallStatic<bool>("GetConnectionStates");
        }

        public void Initialize()
        {
            m_pluginInstance.Call("Initialize");
        }

        public void SendData(string msg)
        {
            m_pluginInstance.Call("SendData", msg);
        }

        public string GetSaveAtt()
        {
            // CallStatic on the object runs a static method of that object's Java class.
            return m_pluginInstance.CallStatic<string>("GetSaveAttention");
        }

        public string GetSaveMed()
        {
            return m_pluginInstance.CallStatic<string>("GetSaveMeditation");
        }

        public void DeleteSavadata()
        {
            m_pluginInstance.Call("DeleteSavadata");
        }

        /// <summary>
        /// Writes raw, signal, attention, meditation and EEG values into m_mindDataType and returns
        /// it.
        /// </summary>
        public MindData.MindDataType GetMindData()
        {
            m_mindDataType.Set_Raw(m_pluginInstance.CallStatic<int>(m_functionNmaeRAW));
            m_mindDataType.Set_PoolSignal(m_pluginInstance.CallStatic<int>(m_functionNmaePoolSig));
            m_mindDataType.Set_Attention(m_pluginInstance.CallStatic<int>(m_functionNmaeAtt));
            m_mindDataType.Set_Meditation(m_pluginInstance.CallStatic<int>(m_functionNmaeMed));
            m_mindDataType.Set_EEGPoser(DataConversion(m_pluginInstance.CallStatic<string>(m_functionNmaeEEG)));

            return m_mindDataType;
        }

        /// <summary>
        /// Expects exactly eight comma-separated integers in band order. For example,
        /// "1,2,3,4,5,6,7,8" gives DELTA 1 and MIDDLE_GAMMA 8, while an empty string or any other
        /// count gives all zeros. A non-integer field makes int.Parse throw.
        /// </summary>
        public MindData.EEGPOWER DataConversion(string msg)
        {
            string[] values = msg.Split(',');

            MindData.EEGPOWER eegPower;

            if (values.Length == 8)
            {
                eegPower.DELTA = int.Parse(values[0]);
                eegPower.THETA = int.Parse(values[1]);
                eegPower.LOW_ALPHA = int.Parse(values[2]);
                eegPower.HIGH_ALPHA = int.Parse(values[3]);
                eegPower.LOW_BETA = int.Parse(values[4]);
                eegPower.HIGH_BETA = int.Parse(values[5]);
                eegPower.LOW_GAMMA = int.Parse(values[6]);
                eegPower.MIDDLE_GAMMA = int.Parse(values[7]);
            }
            else
            {
                eegPower.DELTA = 0;
                eegPower.THETA = 0;
                eegPower.LOW_ALPHA = 0;
                eegPower.HIGH_ALPHA = 0;
                eegPower.LOW_BETA = 0;
                eegPower.HIGH_BETA = 0;
                eegPower.LOW_GAMMA = 0;
                eegPower.MIDDLE_GAMMA = 0;
            }

            return eegPower;
        }
    }
}
