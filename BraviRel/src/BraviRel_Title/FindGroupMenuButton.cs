/*
 * Three button actions for the group search flow; each plays the click sound and then raises its
 * own static OnClick event if anything is subscribed.
 */
using BraviRel;

namespace BraviRel_Title
{
	public class FindGroupMenuButton : ButtonInterface
	{
		/// <summary>
		/// Static, so every instance raises to the same subscribers; TitleMenu creates a new
		/// instance per button, but the listeners are shared.
		/// </summary>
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

	public class FindGroupOkButton : ButtonInterface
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

	public class FindGroupSearchButton : ButtonInterface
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
