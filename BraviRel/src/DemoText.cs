/*
 * Shows one value from each mind-data update in a UI Text label, picking the value by m_textType.
 * While enabled, the component subscribes to ZenroRixManager.OnMindData and maps each update to an
 * int through GetMindData. It rewrites the label only when that int is not negative. The two Save
 * types show the saved attention or meditation value read from the Thinkgear command instead.
 */
using ZenroRix;
using UnityEngine;
using UnityEngine.UI;

public class DemoText : MonoBehaviour
{
    public TextType m_textType;
    private Text m_text;
    
    public enum TextType
    {
        Attention,
        Meditation,
        PoolSignal,
        Raw,
        DELTA,
        THETA,
        LOW_ALPHA,
        HIGH_ALPHA,
        LOW_BETA,
        HIGH_BETA,
        LOW_GAMMA,
        MIDDLE_GAMMA,
        SaveAttention,
        SaveMeditation
    }

    private void OnEnable()
    {
        if (m_text == null)
        {
            // The Text is cached once per component; if none is attached it stays null and every
            // update is only logged.
            m_text = GetComponent<Text>();
        }

        ZenroRixManager.OnMindData += MindDataTypeText;
    }
    
    private void OnDisable()
    {
        ZenroRixManager.OnMindData -= MindDataTypeText;
    }

    public void MindDataTypeText(MindData.MindDataType mindData)
    {
        if (m_text == null)
        {
            Debug.Log("DemoText" + m_textType.ToString() + "::MindDataTypeText - m_text is null");
            return;
        }

        // A negative value leaves the previous text in place. The Save types have no branch in
        // GetMindData, so they get 0 and pass this check.
        if (GetMindData(mindData) >= 0)
        {
            if (m_textType.Equals(TextType.SaveAttention))
            {
                m_text.text = "저장된 Att 값 : " + ZenroRixManager.Instance.GetThinkgearManager.GetCommand.GetSaveAtt();
            }
            else if (m_textType.Equals(TextType.SaveMeditation))
            {
                m_text.text = "저장된 Med 값 : " + ZenroRixManager.Instance.GetThinkgearManager.GetCommand.GetSaveMed();
            }
            else
            {
                // Example: with m_textType THETA and an EEG power THETA of 1234, the label reads
                // "THETA : 1234".
                m_text.text = m_textType.ToString() + " : " + GetMindData(mindData).ToString();
            }
        }

    }

    public int GetMindData(MindData.MindDataType mindData)
    {
        if (m_textType.Equals(TextType.Attention)) return mindData.Get_Attention();
        else if (m_textType.Equals(TextType.Meditation)) return mindData.Get_Meditation();
        else if (m_textType.Equals(TextType.PoolSignal)) return mindData.Get_PoolSignal();
        else if (m_textType.Equals(TextType.Raw)) return mindData.Get_Raw();
        else if (m_textType.Equals(TextType.DELTA)) return mindData.Get_EEGPower().DELTA;
        else if (m_textType.Equals(TextType.THETA)) return mindData.Get_EEGPower().THETA;
        else if (m_textType.Equals(TextType.LOW_ALPHA)) return mindData.Get_EEGPower().LOW_ALPHA;
        else if (m_textType.Equals(TextType.HIGH_ALPHA)) return mindData.Get_EEGPower().HIGH_ALPHA;
        else if (m_textType.Equals(TextType.LOW_BETA)) return mindData.Get_EEGPower().LOW_BETA;
        else if (m_textType.Equals(TextType.HIGH_BETA)) return mindData.Get_EEGPower().HIGH_BETA;
        else if (m_textType.Equals(TextType.LOW_GAMMA)) return mindData.Get_EEGPower().LOW_GAMMA;
        else if (m_textType.Equals(TextType.MIDDLE_GAMMA)) return mindData.Get_EEGPower().MIDDLE_GAMMA;
        // Reached by SaveAttention, SaveMeditation and any value outside the enum.
        return 0;
    }
}
