/*
 * Lets BraviRelButtonManager read a toggle's state by registering a getter on the event that
 * matches the inspector-set input type, and plays a toggle sound on each pointer click. Enabling
 * and disabling both reset the toggle: on for Gender, off for every other type. GroupList toggles
 * work differently. They answer OnGroupName with their label text, but only while switched on,
 * through a value-changed listener added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BraviRel
{
    /// <summary>
    /// A toggle for a sign-up or login choice, read through BraviRelButtonManager events chosen by
    /// its input type.
    /// </summary>
    public class InputToggle : MonoBehaviour, IPointerClickHandler
    {
        public BraviRelButtonManager.InputType m_inputType;
        Toggle m_toggle;
        private void OnEnable()
        {
            switch (m_inputType)
            {
                case BraviRelButtonManager.InputType.TermsUse:
                    BraviRelButtonManager.OnToggleTermsUse += MyInputToggleIsOn;
                    break;
                case BraviRelButtonManager.InputType.TermsService:
                    BraviRelButtonManager.OnToggleTermsService += MyInputToggleIsOn;
                    break;
                case BraviRelButtonManager.InputType.Gender:
                    BraviRelButtonManager.OnToggleGender += MyInputToggleIsOn;
                    break;
                case BraviRelButtonManager.InputType.GroupList:
                    // GroupList registers nothing here; its subscription follows the toggle value
                    // through the listener added below.
                    break;
                case BraviRelButtonManager.InputType.Autologin:
                    BraviRelButtonManager.OnToggleAutologin += MyInputToggleIsOn;
                    break;
                default:
                    break;

            }


            if (m_toggle == null)
            {
                m_toggle = GetComponent<Toggle>();
            }
            // This reset runs before the GroupList listener is attached, so it cannot trigger that
            // listener on enable.
            if (m_inputType == BraviRelButtonManager.InputType.Gender)
                m_toggle.isOn = true;
            else
                m_toggle.isOn = false;

            if (m_inputType.Equals(BraviRelButtonManager.InputType.GroupList))
            {
                // The argument is ignored and isOn is read instead. Switching on adds this
                // toggle's label getter to OnGroupName and switching off removes it, so several
                // switched-on toggles can be subscribed at once.
                m_toggle.onValueChanged.AddListener((bool a) => {
                    if (m_toggle.isOn)
                        BraviRelButtonManager.OnGroupName += MyInputToggleString;
                    else
                        BraviRelButtonManager.OnGroupName -= MyInputToggleString;
                });
            }
        }

        private void OnDisable()
        {
            switch (m_inputType)
            {
                case BraviRelButtonManager.InputType.TermsUse:
                    BraviRelButtonManager.OnToggleTermsUse -= MyInputToggleIsOn;
                    break;
                case BraviRelButtonManager.InputType.TermsService:
                    BraviRelButtonManager.OnToggleTermsService -= MyInputToggleIsOn;
                    break;
                case BraviRelButtonManager.InputType.Gender:
                    BraviRelButtonManager.OnToggleGender -= MyInputToggleIsOn;
                    break;
                case BraviRelButtonManager.InputType.GroupList:
                    BraviRelButtonManager.OnGroupName -= MyInputToggleString;
                    break;
                case BraviRelButtonManager.InputType.Autologin:
                    BraviRelButtonManager.OnToggleAutologin -= MyInputToggleIsOn;
                    break;
                default:
                    break;

            }

            if (m_toggle == null)
            {
                m_toggle = GetComponent<Toggle>();
            }
            // This reset runs while the GroupList listener is still attached, so turning an on
            // toggle off also unsubscribes it through the listener; removing a handler that is not
            // subscribed does nothing.
            if (m_inputType == BraviRelButtonManager.InputType.Gender)
                m_toggle.isOn = true;
            else
                m_toggle.isOn = false;

            if (m_inputType.Equals(BraviRelButtonManager.InputType.GroupList))
            {
                // Drops the runtime listener added in OnEnable so that re-enabling does not stack
                // a second one.
                m_toggle.onValueChanged.RemoveAllListeners();
            }
        }

        private bool MyInputToggleIsOn()
        {
            return m_toggle.isOn;
        }

        private string MyInputToggleString()
        {
            // Returns the literal "error" when the toggle is off; otherwise returns the text of
            // the first Text found on the toggle or its children.
            if (!m_toggle.isOn)
                return "error";
            return m_toggle.GetComponentInChildren<Text>().text;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Toggle);
        }


    }
}
