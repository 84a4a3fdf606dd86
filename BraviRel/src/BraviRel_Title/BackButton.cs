/*
 * Plays the back-click sound, then raises the static OnClick event, which fires for every
 * BackButton and has no sender argument.
 */
using BraviRel;
namespace BraviRel_Title
{
    public class BackButton : ButtonInterface
    {
        public delegate void ButtonEventHandler();
        public static event ButtonEventHandler OnClick;

        public void ClickButton()
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.BackClick); 
            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
