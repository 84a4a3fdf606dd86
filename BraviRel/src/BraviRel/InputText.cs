/*
 * Connects a Text component to BraviRelButtonManager so the manager can read and replace its
 * contents. For the Group input type, OnEnable adds both handlers and clears the label, and
 * OnDisable removes them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    /// <summary>
    /// A label that exposes its text to BraviRelButtonManager; only the Group input type is wired,
    /// and any other type just logs an error.
    /// </summary>
    public class InputText : MonoBehaviour
    {
        public BraviRelButtonManager.InputType m_inputType;
        /// <summary>
        /// Fetched lazily from the same object the first time it is needed.
        /// </summary>
        Text m_text;
        private void OnEnable()
        {
            switch (m_inputType)
            {
                case BraviRelButtonManager.InputType.Group:
                    BraviRelButtonManager.OnTextGroup += MyInputText;
                    BraviRelButtonManager.OnGroupText += SetText;
                    break;
                default :
                    Debug.Log("Error");
                    break;
            }

            if(m_text == null)
            {
                m_text = GetComponent<Text>();
            }
            // Each enable starts the label empty, so text from an earlier session is not shown.
            m_text.text = string.Empty;
        }

        private void OnDisable()
        {

            switch (m_inputType)
            {                
                case BraviRelButtonManager.InputType.Group:
                    BraviRelButtonManager.OnTextGroup -= MyInputText;
                    BraviRelButtonManager.OnGroupText -= SetText;
                    break;
                default:
                    Debug.Log("Error");
                    break;
            }

            if (m_text == null)
            {
                m_text = GetComponent<Text>();
            }
        }

        private string MyInputText()
        {
            return m_text.text;
        }

        /// <summary>
        /// A null value is ignored and the current text is kept.
        /// </summary>
        private void SetText(string text)
        {
            if (text == null)
                return;
            m_text.text = text;
        }
    }
}
