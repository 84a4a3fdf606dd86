/*
 * Shows the current network name and join state each time the button is pressed. The click
 * listener is added on enable and removed on disable.
 */
using ZenroRix;
using UnityEngine;
using UnityEngine.UI;

public class NetworkDemoManager : MonoBehaviour
{
    public Text m_textName;
    public Text m_textJoin;
    public Button m_button;

    private void OnEnable()
    {
        m_button.onClick.AddListener(() =>
        {
            m_textName.text = ZenroRixManager.Instance.GetNetworkManager.GetCommand.GetNetworkName();
            m_textJoin.text = ZenroRixManager.Instance.GetNetworkManager.GetCommand.IsJoin().ToString();
        });
    }

    private void OnDisable()
    {
        m_button.onClick.RemoveAllListeners();
    }
}
