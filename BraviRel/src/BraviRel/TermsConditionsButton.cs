/*
 * Makes a Button open one of two fixed terms pages with Application.OpenURL and play the click
 * sound, the page chosen by m_termsType.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
	public class TermsConditionsButton : MonoBehaviour
	{
		public enum TermsType
		{
			Use,
			Service
		}

		public TermsType m_termsType;
		UnityEngine.UI.Button m_urlButton;
		readonly string m_useURL = "http://terms.example/m/privacy.html";
		readonly string m_serviceURL = "http://terms.example/m/contract.html";


		void OnEnable()
		{
			if (m_urlButton == null && GetComponent<UnityEngine.UI.Button> () != null) m_urlButton = GetComponent<UnityEngine.UI.Button> ();
			if (m_urlButton == null) return;

			// Any value other than Use falls through to the service page.
			if (m_termsType.Equals (TermsType.Use)) {
				m_urlButton.onClick.AddListener(() => { 
					Application.OpenURL(m_useURL);
					SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Click);
				});
			} else {
				m_urlButton.onClick.AddListener(() => { 
					Application.OpenURL(m_serviceURL);
					SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Click);
				});
			}
		}

		void OnDisable()
		{
			if (m_urlButton == null) return;
			// Drops the listener added in OnEnable so re-enabling does not add a second one; it
			// also drops any other runtime listeners on the button.
			m_urlButton.onClick.RemoveAllListeners ();
		}

		void ButtonClickUse()
		{
			Application.OpenURL (m_useURL);
			SoundManager.Instance.ButtonClick (SoundManager.Buttontype.Click);
		}

		void ButtonClickService()
		{
			Application.OpenURL (m_serviceURL);
			SoundManager.Instance.ButtonClick (SoundManager.Buttontype.Click);
		}
	}
}
