/*
 * Reports clicks on a title popup button: it raises OnTitlePopupButtonClick with the configured
 * popup, and for the ID or mail success popups it also raises OnCheckID or OnCheckMAIL, which
 * BraviRelButton_Title uses to disable its check buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Title
{
	public class TitlePopupButton : MonoBehaviour
	{
		public TitlePopupManager.TitlePopupUI m_titlePopup;
		Button m_button;

		public static event TitlePopupButtonEventHandler OnTitlePopupButtonClick;
		public delegate void TitlePopupButtonEventHandler(TitlePopupManager.TitlePopupUI titlePopupUI);
		public static event ButtonEventHandler OnCheckID;
		public static event ButtonEventHandler OnCheckMAIL;
		public delegate void ButtonEventHandler();

		void OnEnable()
		{
			if (m_button == null) { m_button = GetComponent<Button>(); }
			m_button.onClick.AddListener (() => { 
				if (OnTitlePopupButtonClick != null) 
				{
					OnTitlePopupButtonClick (m_titlePopup); 
				}
				if (m_titlePopup == TitlePopupManager.TitlePopupUI.CheckIdSuccess && OnCheckID != null) { OnCheckID (); }
				if (m_titlePopup == TitlePopupManager.TitlePopupUI.CheckMailSuccess && OnCheckMAIL != null) { OnCheckMAIL (); }
				});
		}

		void OnDisable()
		{
			// Removes the listener added in OnEnable so it is not doubled on the next enable.
			m_button.onClick.RemoveAllListeners ();
		}
	}
}
