/*
 * Polls every frame and keeps a find-ID or find-PW OK button interactable only while the manager's
 * GetInputFindID or GetInputFindPW flag is true.
 */
using UnityEngine;
using UnityEngine.UI;
using BraviRel;

namespace BraviRel_Title
{
	public class BraviRelButtonActive_Title : MonoBehaviour
	{
		public BraviRelButtonManager.ButtonTypeActive_Title m_buttonType;
		Button m_button;

		void OnEnable()
		{
			if (m_button == null) { m_button = GetComponent<Button>(); }
		}

		void OnDisable()
		{

		}

		void Update()
		{
			// Other button types are never touched here and keep whatever interactable state they
			// already have.
			if (m_buttonType == BraviRelButtonManager.ButtonTypeActive_Title.FINDID_OK) {
				m_button.interactable = BraviRelButtonManager.Instance.GetInputFindID;
			} else if (m_buttonType == BraviRelButtonManager.ButtonTypeActive_Title.FINDPW_OK) {
				m_button.interactable = BraviRelButtonManager.Instance.GetInputFindPW;
			}
		}
	}
}
