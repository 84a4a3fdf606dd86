/*
 * Drives a three-step mail verification panel. The first button asks the network manager to start
 * the mail check. The OnStart event then delivers the expected key and reveals the input step. The
 * second button compares the typed text with that key and records the outcome in
 * DataManagementManager's duplication-mail flag.
 */
using UnityEngine;
using UnityEngine.UI;
using BraviRel;

public class CheckMailSuccessUI : MonoBehaviour
{
    [SerializeField]
    private Text m_text;
    [SerializeField]
    private InputField m_inputField;
    [SerializeField]
    private GameObject m_01;
    [SerializeField]
    private GameObject m_02;
    [SerializeField]
    private GameObject m_02_error;
    [SerializeField]
    private GameObject m_03;

    private string m_key = string.Empty;

    /// <summary>
    /// Each opening clears the stored key and the recorded result and shows only the first step, so
    /// an earlier verification never carries over.
    /// </summary>
    private void OnEnable()
    {
        BraviRelNetwork.BraviRelNetworkManager.OnStart += StartVerification;

        m_key = string.Empty;
        m_01.SetActive(true);
        m_02.SetActive(false);
        m_02_error.SetActive(false);
        m_03.SetActive(false);

        DataManagementManager.Instance.SetResultDuplicationMail = false;
    }

    private void OnDisable()
    {
        BraviRelNetwork.BraviRelNetworkManager.OnStart -= StartVerification;
    }

    public void m_01_ButtonClick()
    {
        BraviRelNetwork.BraviRelNetworkManager.Instance.StartCheckMail();
    }

    /// <summary>
    /// Stores the key from the network event, then swaps the first step for the input step with a
    /// prompt asking for the six-digit verification number.
    /// </summary>
    private void StartVerification(string data)
    {
        m_key = data;

        m_text.text = "인증번호 6자리를 입력해주세요.";
        m_01.SetActive(false);
        m_02.SetActive(true);
    }

    public void m_02_ButtonClick()
    {
        // Exact string comparison, so case, spacing and any extra characters must match the stored
        // key. A match reveals the success object and sets the flag; a mismatch shows the error
        // object and clears the flag.
        if (m_inputField.text == m_key)
        {
            m_03.SetActive(true);
            DataManagementManager.Instance.SetResultDuplicationMail = true;
        }
        else
        {
            m_02_error.SetActive(true);
            DataManagementManager.Instance.SetResultDuplicationMail = false;
        }
    }
}
