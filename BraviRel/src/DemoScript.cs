/*
 * Runs a startup readiness chain of three coroutines. Start checks that a Bluetooth adapter
 * exists. On true, it polls once per second until Bluetooth is enabled. On true again, it
 * initializes the Thinkgear command and polls until it reports a connection. Each stage reports
 * its result through a static event and starts the next stage only on true, so a false result ends
 * the chain with no retry. While a stage waits, its prompt GameObject is shown, and it is hidden
 * once the wait ends. Separately, ZenroRixManager's connection-state event keeps
 * m_thinkgearEnabledUI shown while the state is false.
 */
using ZenroRix;
using System;
using System.Collections;
using UnityEngine;

public class DemoScript : MonoBehaviour
{
    public GameObject m_bluetoothEnabledUI;
    public GameObject m_thinkgearEnabledUI;

    /// <summary>
    /// One instance serves both polling loops, so each one-second wait reuses it instead of
    /// creating a new object.
    /// </summary>
    private WaitForSeconds m_wait = new WaitForSeconds(1f);

    private void Start()
    {
        StartCoroutine(BluetoothAdapter(new Action<bool>(ResultBluetoothAdapter)));
    }

    private void OnEnable()
    {
        ZenroRixManager.OnConnectionStates += ThinkgearEnabledUI;
    }

    private void OnDisable()
    {
        // The event is static, so a destroyed component left subscribed would still receive state
        // changes.
        ZenroRixManager.OnConnectionStates -= ThinkgearEnabledUI;
    }

    private void ThinkgearEnabledUI(bool result)
    {
        // The mapping is inverted: state false shows the prompt and state true hides it.
        m_thinkgearEnabledUI.SetActive(!result);
    }

    private IEnumerator BluetoothAdapter(Action<bool> fun)
    {
        // This defers the query by one frame, so it runs after the other components' Start calls
        // of the first frame.
        yield return null;
        fun(ZenroRixManager.Instance.GetBluetoothManager.GetCommand.IsAvailableBT());
    }

    public delegate void BluetoothEventHandler(bool result);

    public static event BluetoothEventHandler OnBluetoothAdapter;

    private void ResultBluetoothAdapter(bool result)
    {
        // 유니티 내부 EventHandler로도 해당 결과값을 전해줄 수 있다.
        if (OnBluetoothAdapter != null)
        {
            OnBluetoothAdapter(result);
        }

        if (result == true)
        {
            StartCoroutine(BluetoothEnabled(new Action<bool>(ResultBluetoothEnabled)));
        }
    }

    private IEnumerator BluetoothEnabled(Action<bool> fun)
    {
        while (ZenroRixManager.Instance.GetBluetoothManager.GetCommand.IsEnabledBT() == false)
        {
            if (ZenroRixManager.Instance.GetBluetoothManager.GetCommand.IsEnabledBT() == false)
            {
                if (m_bluetoothEnabledUI != null)
                {
                    m_bluetoothEnabledUI.SetActive(true);
                }
                else
                {
                    Debug.LogError("DemoScript::BluetoothEnabled - m_bluetoothEnabledUI is null");
                }
            }
            yield return m_wait;
        }
        if (m_bluetoothEnabledUI != null)
        {
            m_bluetoothEnabledUI.SetActive(false);
        }
        fun(ZenroRixManager.Instance.GetBluetoothManager.GetCommand.IsEnabledBT());
    }

    public static event BluetoothEventHandler OnBluetoothEnabled;

    private void ResultBluetoothEnabled(bool result)
    {
        // 유니티 내부 EventHandler로도 해당 결과값을 전해줄 수 있다.
        if (OnBluetoothEnabled != null)
        {
            OnBluetoothEnabled(result);
        }

        if (result == true)
        {
            StartCoroutine(ThinkgearEnabled(new Action<bool>(ResultThinkgearEnabled)));
        }
    }

    private IEnumerator ThinkgearEnabled(Action<bool> fun)
    {
        ZenroRixManager.Instance.GetThinkgearManager.GetCommand.Initialize();
        while (ZenroRixManager.Instance.GetThinkgearManager.GetCommand.GetConnectionStates() == false)
        {
            // The prompt is activated only while it is hidden, so repeated polls do not set it
            // again.
            if (m_thinkgearEnabledUI.activeSelf == false)
            {
                m_thinkgearEnabledUI.SetActive(true);
            }
            yield return m_wait;
        }

        m_thinkgearEnabledUI.SetActive(false);
        fun(ZenroRixManager.Instance.GetThinkgearManager.GetCommand.GetConnectionStates());
    }

    public static event BluetoothEventHandler OnThinkgearEnabled;

    private void ResultThinkgearEnabled(bool result)
    {
        // 유니티 내부 EventHandler로도 해당 결과값을 전해줄 수 있다.
        if (OnThinkgearEnabled != null)
        {
            OnThinkgearEnabled(result);
        }

        // Plugins에서 Thinkgear값을 받아오기 위해 호출
        ZenroRixManager.Instance.GetThinkgearManager.GetCommand.Initialize();
    }

    public void DeleteSavadata()
    {
        ZenroRixManager.Instance.GetThinkgearManager.GetCommand.DeleteSavadata();
    }
}
