/*
 * Plays the click sound, then raises the static OnClick event, shared by every CheckIdButton and
 * carrying no sender.
 */
using BraviRel;
namespace BraviRel_Title
{
    public class CheckIdButton : ButtonInterface
    {
        public delegate void ButtonEventHandler();
        public static event ButtonEventHandler OnClick;

        public void ClickButton()
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Click);
            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
