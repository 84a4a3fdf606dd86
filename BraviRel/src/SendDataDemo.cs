/*
 * Defines the ColorButton enum used by SendDataButton and a UI-free form of DemoScript's readiness
 * chain. The chain runs an adapter check, then a one-second poll until Bluetooth is enabled, then
 * Thinkgear initialization. Each stage raises its own static event and continues only on true.
 * Unlike DemoScript, the Thinkgear stage waits one fixed second and reports the connection state
 * once instead of polling.
 */
using ZenroRix;
using System;
using System.Collections;
using UnityEngine;

public class SendDataDemo : MonoBehaviour
{
    public enum ColorButton
    {
        /// <summary>
        /// Numbering starts at 1, so 0, a field's default value, matches no member.
        /// </summary>
        Red = 1,
        Green,
        Blue,
        White
    }
    /// <summary>
    /// Both waits in this class share this instance.
    /// </summary>
    private WaitForSeconds m_wait = new WaitForSeconds(1f);

    private void Start()
    {
    }

    private void OnEnable()
    {
        ZenroRixManager.OnConnectionStates += ThinkgearEnabledUI;
    }

    private void OnDisable()
    {
        ZenroRixManager.OnConnectionStates -= ThinkgearEnabledUI;
    }

    private void ThinkgearEnabledUI(bool result)
    {
    }

    private IEnumerator BluetoothAdapter(Action<bool> fun)
    {
        yield return null;
        fun(ZenroRixManager.Instance.GetBluetoothManager.GetCommand.IsAvailableBT());
    }

    public delegate void BluetoothEventHandler(bool result);

    /// <summary>
    /// Static and separate from DemoScript's events of the same name, so subscribers must name this
    /// class.
    /// </summary>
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
            }
            yield return m_wait;
        }
        // Queries the state again after the loop ends instead of passing a constant.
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

    /// <summary>
    /// Reports the state after a single one-second wait, so a connection made later is not reported
    /// here.
    /// </summary>
    private IEnumerator ThinkgearEnabled(Action<bool> fun)
    {
        ZenroRixManager.Instance.GetThinkgearManager.GetCommand.Initialize();
        yield return m_wait;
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
}
