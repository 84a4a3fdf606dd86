/*
 * Connects a title-screen Button to the TitleMenu built for its m_buttonType: each enable adds one
 * click listener that calls the menu's ClickButton, and each disable removes it. CHECK_ID and
 * CHECK_MAIL buttons also listen to TitlePopupButton and become non-interactable when the matching
 * success popup is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using BraviRel;

namespace BraviRel_Title
{
	public class BraviRelButton_Title : MonoBehaviour
	{
		public BraviRelButtonManager.ButtonType_Title m_buttonType;
		MenuInterface m_menuInterface;
		Button m_nowButton;
		
		void OnEnable()
		{
			if (m_nowButton == null) {
				if (gameObject.GetComponent<Button>() == null) {
					Debug.LogError (transform.name + " : BraviRelButton_Title::OnEnable - Button is null");
					// Returning here skips every subscription; the null check in OnDisable covers
					// this case.
					return;
				}

				m_nowButton = gameObject.GetComponent<Button>();
			}


			if (m_buttonType == BraviRelButtonManager.ButtonType_Title.CHECK_ID) { TitlePopupButton.OnCheckID += CheckID; }
			if (m_buttonType == BraviRelButtonManager.ButtonType_Title.CHECK_MAIL) { TitlePopupButton.OnCheckMAIL += CheckMAIL; }
			// The TitleMenu is built once and reused across enables, so changing m_buttonType
			// afterwards does not change what a click does.
			if (m_menuInterface == null) {SetButtonInterface();}
			m_nowButton.onClick.AddListener (() => { m_menuInterface.ClickButton (); });
		}

		void OnDisable()
		{
			if (m_buttonType == BraviRelButtonManager.ButtonType_Title.CHECK_ID) { TitlePopupButton.OnCheckID -= CheckID; }
			if (m_buttonType == BraviRelButtonManager.ButtonType_Title.CHECK_MAIL) { TitlePopupButton.OnCheckMAIL -= CheckMAIL; }
			if (m_nowButton != null) {m_nowButton.onClick.RemoveAllListeners();}
		}

		void CheckID()
		{
			m_nowButton.interactable = false;
		}

		void CheckMAIL()
		{
			m_nowButton.interactable = false;
		}

		void SetButtonInterface()
		{
			m_menuInterface = new TitleMenu (m_buttonType);
		}
	}
}
