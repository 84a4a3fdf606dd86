/*
 * Drives a UI Text label from one of three static DemoScript events. The Inspector choice picks
 * the event, and each time that event fires the label appends "True" or "False".
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoBluetoothText : MonoBehaviour
{
    public enum BluetoothTextType
    {
        BluetoothAdapter,
        BluetoothEnabled,
        ThinkgearEnabled
    }

    /// <summary>
    /// This picks which DemoScript event the label listens to. Keep it unchanged while enabled,
    /// because OnDisable unsubscribes from whichever event matches its current value.
    /// </summary>
    public BluetoothTextType m_bluetoothTextType;

    private void OnEnable()
    {
        if (m_bluetoothTextType.Equals(BluetoothTextType.BluetoothAdapter))
        {
            DemoScript.OnBluetoothAdapter += new DemoScript.BluetoothEventHandler(ShowText);
        }
        else if (m_bluetoothTextType.Equals(BluetoothTextType.BluetoothEnabled))
        {
            DemoScript.OnBluetoothEnabled += new DemoScript.BluetoothEventHandler(ShowText);
        }
        else if (m_bluetoothTextType.Equals(BluetoothTextType.ThinkgearEnabled))
        {
            DemoScript.OnThinkgearEnabled += new DemoScript.BluetoothEventHandler(ShowText);
        }
    }

    private void OnDisable()
    {
        if (m_bluetoothTextType.Equals(BluetoothTextType.BluetoothAdapter))
        {
            // Removing a freshly built delegate still works, since delegates compare equal by
            // target and method.
            DemoScript.OnBluetoothAdapter -= new DemoScript.BluetoothEventHandler(ShowText);
        }
        else if (m_bluetoothTextType.Equals(BluetoothTextType.BluetoothEnabled))
        {
            DemoScript.OnBluetoothEnabled -= new DemoScript.BluetoothEventHandler(ShowText);
        }
        else if (m_bluetoothTextType.Equals(BluetoothTextType.ThinkgearEnabled))
        {
            DemoScript.OnThinkgearEnabled -= new DemoScript.BluetoothEventHandler(ShowText);
        }
    }

    private void ShowText(bool isResult)
    {
        // This needs a Text component on the same GameObject. The text keeps growing with each
        // event: "Adapter: " becomes "Adapter: True", then "Adapter: TrueFalse".
        GetComponent<Text>().text = GetComponent<Text>().text + isResult.ToString();
    }
}
