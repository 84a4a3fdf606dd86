/*
 * Shows one login panel at a time in response to OnSetLoginMenuUI from BraviRelButtonManager or
 * TitlePopupManager, and toggles a separate loading overlay on BraviRelNetworkManager's
 * OnSetLoadingUI. The subscriptions last only while the component is enabled.
 */
using UnityEngine;

namespace BraviRel_Title
{
	public class LoginMenu : MonoBehaviour
	{
		public enum LoginMenuUI
		{
			main,
			signin,
			findid,
			findpw,
			signup
		}

		[SerializeField]
		GameObject m_main;
		[SerializeField]
		GameObject m_SignIn;
		[SerializeField]
		GameObject m_findID;
		[SerializeField]
		GameObject m_findPW;
		[SerializeField]
		GameObject m_SignUp;

		[SerializeField]
		GameObject m_Loading;

		void OnEnable()
		{
			BraviRel.BraviRelButtonManager.OnSetLoginMenuUI += SetLoginMenuUI;
			BraviRelNetwork.BraviRelNetworkManager.OnSetLoadingUI += SetLoadingUI;
			TitlePopupManager.OnSetLoginMenuUI += SetLoginMenuUI;
		}

		void OnDisable()
		{
			BraviRel.BraviRelButtonManager.OnSetLoginMenuUI -= SetLoginMenuUI;
			BraviRelNetwork.BraviRelNetworkManager.OnSetLoadingUI -= SetLoadingUI;
			TitlePopupManager.OnSetLoginMenuUI -= SetLoginMenuUI;
		}

		void SetLoadingUI (bool active)
		{
			// The loading overlay is independent of the panels, so it can cover whichever panel is
			// showing.
			m_Loading.SetActive (active);
		}

		void SetLoginMenuUI(LoginMenuUI loginMenuUI)
		{
			// All five panels are hidden first so that exactly one is left active; an unknown
			// value leaves none visible.
			m_main.SetActive (false);
			m_SignIn.SetActive (false);
			m_SignUp.SetActive (false);
			m_findID.SetActive (false);
			m_findPW.SetActive (false);

			switch (loginMenuUI) {
			case LoginMenuUI.main:
				m_main.SetActive (true);
				break;
			case LoginMenuUI.signin:
				m_SignIn.SetActive (true);
				break;
			case LoginMenuUI.findid:
				m_findID.SetActive (true);
				break;
			case LoginMenuUI.findpw:
				m_findPW.SetActive (true);
				break;
			case LoginMenuUI.signup:
				m_SignUp.SetActive (true);
				break;
			default:
				break;
			}
		}
	}
}
