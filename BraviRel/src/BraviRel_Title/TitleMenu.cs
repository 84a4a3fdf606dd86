/*
 * Maps each title button type to the ButtonInterface object that handles its click, chosen once in
 * the constructor; ClickButton just forwards to that object. Most of the mapped classes only play
 * the click sound and raise their static OnClick event.
 */
using BraviRel;

namespace BraviRel_Title
{
	public class TitleMenu : MenuInterface
	{
		ButtonInterface m_button;

		public TitleMenu(BraviRelButtonManager.ButtonType_Title buttonType)
		{
			// Each case creates a new handler object, but because the handlers' events are static,
			// every button of the same type reaches the same listeners.
			switch (buttonType) {
			case BraviRelButtonManager.ButtonType_Title.SIGNIN_MENU:
				m_button = new SignInMenuButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.SIGNUP_MENU:
				m_button = new SignUpMenuButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.BACK:
				m_button = new BackButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.SIGNIN_OK:
				m_button = new SignInOkButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.SIGNUP_OK:
				m_button = new SignUpOkButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.FINDID_MENU:
				m_button = new FindIdMenuButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.FINDPW_MENU:
				m_button = new FindPwMenuButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.FINDID_OK:
				m_button = new FindIdOkButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.FINDPW_OK:
				m_button = new FindPwOkButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.CHECK_ID:
				m_button = new CheckIdButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.CHECK_MAIL:
				m_button = new CheckMailButton ();
				break;
			case BraviRelButtonManager.ButtonType_Title.FINDGROUP_MENU:
                m_button = new FindGroupMenuButton();
                break;
			case BraviRelButtonManager.ButtonType_Title.FINDGROUP_SEARCH:
                m_button = new FindGroupSearchButton();
                break;
			case BraviRelButtonManager.ButtonType_Title.FINDGROUP_OK:
                m_button = new FindGroupOkButton();
                break;
			default:
				// Any type without a case leaves m_button null, and ClickButton calls it without a
				// check.
				break;
			}
		}

		/// <summary>
		/// Called from the click listener that BraviRelButton_Title adds on enable.
		/// </summary>
		public void ClickButton()
		{
			m_button.ClickButton ();
		}
	}
}
