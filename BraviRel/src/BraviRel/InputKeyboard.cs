/*
 * Lets BraviRelButtonManager read the text of one input field: on enable the component hooks its
 * text getter to the static event for its input type, and unhooks it on disable. Each enable and
 * disable also clears the field. An optional placeholder object is shown while the field is empty,
 * hidden on the first edit and shown again when editing ends with no text. Pointer down disables
 * the InputField and the click that follows enables it again.
 */
using UnityEngine;

namespace BraviRel
{
	public class InputKeyboard : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerDownHandler
	{
		public BraviRelButtonManager.InputType m_inputType;
		/// <summary>
		/// Looked up lazily from the same GameObject in OnEnable or OnDisable; the pointer handlers
		/// rely on one of those having run first.
		/// </summary>
		UnityEngine.UI.InputField m_inputField;

		public GameObject m_viewText;

		void OnEnable()
		{
			// Only one of the seven events gets the getter; an unlisted type only logs, and the
			// manager then has no way to read this field.
			switch (m_inputType) {
			case BraviRelButtonManager.InputType.ID:
				BraviRelButtonManager.OnInputID += MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.PW:
				BraviRelButtonManager.OnInputPW += MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.PW_Confirm:
				BraviRelButtonManager.OnInputPW_Confirm += MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Mail_LocalPart:
				BraviRelButtonManager.OnInputMail_LocalPart += MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Mail_Domain:
				BraviRelButtonManager.OnInputMail_Domain += MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Name:
				BraviRelButtonManager.OnInputName += MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Age:
				BraviRelButtonManager.OnInputAge += MyInputFieldText;
				break;
			default:
				Debug.Log ("Error");
				break;
			}

			if (m_inputField == null) m_inputField = GetComponent<UnityEngine.UI.InputField> ();
			// The text is cleared before the listeners below are added, so this reset does not
			// hide the placeholder.
			m_inputField.text = string.Empty;

			if (m_viewText == null) return;
			m_viewText.SetActive (true);
			m_inputField.onValueChanged.AddListener((string a) => {	m_viewText.SetActive (false);	});
			// The placeholder comes back only when editing ends with an empty field; a non-empty
			// field keeps it hidden.
			m_inputField.onEndEdit.AddListener((string a ) => {  if(m_inputField.text.Length <= 0 ) { m_viewText.SetActive(true); } });

		}

		void OnDisable()
		{
			switch (m_inputType) {
			case BraviRelButtonManager.InputType.ID:
				BraviRelButtonManager.OnInputID -= MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.PW:
				BraviRelButtonManager.OnInputPW -= MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.PW_Confirm:
				BraviRelButtonManager.OnInputPW_Confirm -= MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Mail_LocalPart:
				BraviRelButtonManager.OnInputMail_LocalPart -= MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Mail_Domain:
				BraviRelButtonManager.OnInputMail_Domain -= MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Name:
				BraviRelButtonManager.OnInputName -= MyInputFieldText;
				break;
			case BraviRelButtonManager.InputType.Age:
				BraviRelButtonManager.OnInputAge -= MyInputFieldText;
				break;
			default:
				Debug.Log ("Error");
				break;
			}

			if (m_inputField == null) m_inputField = GetComponent<UnityEngine.UI.InputField> ();
			m_inputField.text = string.Empty;
			// Clears the listeners so the next OnEnable does not stack a second set.
			m_inputField.onValueChanged.RemoveAllListeners ();
			m_inputField.onEndEdit.RemoveAllListeners ();
		}

		string MyInputFieldText()
		{
			return m_inputField.text;
		}

		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (m_inputField == null) {
				Debug.LogError ("InputKeyboard::OnPointerClick - m_inputField is null");
			}

			// Unity's event system sends pointer-down before the click for the same press, so the
			// field is switched off during the press and back on once it completes.
			m_inputField.enabled = true;
		}
		
		public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (m_inputField == null) {
				Debug.LogError ("InputKeyboard::OnPointerDown - m_inputField is null");	
			}

			m_inputField.enabled = false;
		}
	}
}
