/*
 * Button actions for the find-PW menu and its OK step; each plays the click sound and then raises
 * its class's static OnClick, shared by all instances, if it has subscribers.
 */
using BraviRel;

namespace BraviRel_Title
{
	public class FindPwMenuButton : ButtonInterface
	{
		public static event ButtonEventHandler OnClick;
		public delegate void ButtonEventHandler();

		public void ClickButton()
		{
			SoundManager.Instance.ButtonClick (SoundManager.Buttontype.Click);

			if (OnClick != null) {
				OnClick ();
			}
		}
	}

	public class FindPwOkButton : ButtonInterface
	{
		public static event ButtonEventHandler OnClick;
		public delegate void ButtonEventHandler();

		public void ClickButton()
		{
			SoundManager.Instance.ButtonClick (SoundManager.Buttontype.Click);

			if (OnClick != null) {
				OnClick ();
			}
		}
	}
}
