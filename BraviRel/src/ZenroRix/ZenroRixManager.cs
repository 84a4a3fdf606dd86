/*
 * Singleton that lazily creates the Thinkgear, Bluetooth and network managers. Once the Thinkgear
 * manager exists, it polls the plugin every frame. While connected, Update raises OnMindData with
 * fresh readings, and it raises OnConnectionStates with the current state every frame. After ten
 * seconds of continuous disconnection it asks the plugin to Initialize again.
 */
using UnityEngine;

namespace ZenroRix
{
    public class ZenroRixManager : MonoBehaviour
    {
        private static ZenroRixManager _instance;

        public delegate void MindDataEventHandler(MindData.MindDataType mindDataType);
        public static event MindDataEventHandler OnMindData;

        public delegate void ThinkgearEventHandler(bool result);
        public static event ThinkgearEventHandler OnConnectionStates;

        private MindData.MindDataType m_mindDataType;
        private ThinkgearManager m_thinkgearManager;
        private BluetoothManager m_bluetoothManager;
        private NetworkManager m_networkManager;

        public static ZenroRixManager Instance
        {
            get
            {
                // Unity's object truth test treats a destroyed instance as missing, so a live one
                // is found or a new one created.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(ZenroRixManager)) as ZenroRixManager;
                    if (!_instance)
                    {
                        GameObject dSingletonObj = new GameObject();
                        dSingletonObj.name = "ZenroRixManager";

                        _instance = dSingletonObj.AddComponent(typeof(ZenroRixManager)) as ZenroRixManager;
                        // Kept across scene loads so polling and the static events keep working.
                        DontDestroyOnLoad(dSingletonObj);
                    }
                }
                return _instance;
            }
        }

        public ThinkgearManager GetThinkgearManager
        {
            get
            {
                // Made once and shared with the ThinkgearManager, so GetMindData refills this same
                // object each time.
                if (m_mindDataType == null)
                {
                    m_mindDataType = new MindData.MindDataType();
                }

                // Until this getter is first called, Update does nothing because
                // m_thinkgearManager is null.
                if (m_thinkgearManager == null)
                {
                    m_thinkgearManager = new ThinkgearManager(m_mindDataType);
                }

                return m_thinkgearManager;
            }
        }

        public BluetoothManager GetBluetoothManager
        {
            get
            {
                if (m_bluetoothManager == null)
                {
                    m_bluetoothManager = new BluetoothManager();
                }
                return m_bluetoothManager;
            }
        }

        public NetworkManager GetNetworkManager
        {
            get
            {
                if (m_networkManager == null)
                {
                    m_networkManager = new NetworkManager();
                }
                return m_networkManager;
            }
        }

        /// <summary>
        /// Seconds of continuous disconnection, compared against m_timeCheck.
        /// </summary>
        private float m_timeCount = default;
        private readonly float m_timeCheck = 10.0f;

        private void Update()
        {
            if (m_thinkgearManager != null)
            {
                // The plugin is queried twice per frame, once for data and once for the state
                // event.
                if (m_thinkgearManager.GetCommand.GetConnectionStates() == true)
                {
                    if (OnMindData != null)
                        OnMindData(m_thinkgearManager.GetCommand.GetMindData());
                }

                if (m_thinkgearManager.GetCommand.GetConnectionStates())
                {
                    if (m_timeCount > 0)
                    {
                        m_timeCount = 0f;
                    }

                    if (OnConnectionStates != null)
                    {
                        OnConnectionStates(true);
                    }
                }
                else
                {
                    // At 30 frames per second, about 300 disconnected frames pass before
                    // re-initializing, and the count then restarts from zero.
                    m_timeCount += Time.deltaTime * 1;

                    if (OnConnectionStates != null)
                    {
                        OnConnectionStates(false);
                    }

                    if (m_timeCount >= m_timeCheck)
                    {
                        m_timeCount = 0f;
                        m_thinkgearManager.GetCommand.Initialize();
                    }
                }
            }
        }
    }
}
