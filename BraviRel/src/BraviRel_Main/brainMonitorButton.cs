/*
 * Raises the static OnClick event for the brain monitor button, then plays the normal click sound
 * once every subscriber has run.
 */
using UnityEngine;
using BraviRel;

namespace BraviRel_Main
{
    public class BrainMonitorButton : ButtonInterface
    {
        public delegate void ButtonEventHandler();
        public static event ButtonEventHandler OnClick;

        public void ClickButton()
        {
            if (OnClick != null)
                OnClick();

			SoundManager.Instance.ButtonClick (SoundManager.Buttontype.Click);
        }
    }
}
