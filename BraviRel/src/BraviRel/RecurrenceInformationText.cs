/*
 * Displays strings raised by BraviRelTrainingManager's OnRecurrenceInformationText event in the
 * Text component on the same GameObject, listening only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class RecurrenceInformationText : MonoBehaviour
    {
        private Text m_text;

        private void OnEnable()
        {
            BraviRelTrainingManager.OnRecurrenceInformationText += SetText;
            if (m_text == null)
                m_text = gameObject.GetComponent<Text>();
            Debug.Log("@@@@ " + Time.realtimeSinceStartup);
        }

        private void OnDisable()
        {
            BraviRelTrainingManager.OnRecurrenceInformationText -= SetText;
        }

        /// <summary>
        /// 지각 조정 텍스트에 정보 전달
        /// </summary>
        private void SetText(string recurrenceInformation)
        {
            // Replaces the whole text; without a Text component on this object this throws.
            m_text.text = recurrenceInformation;
        }
    }
}
