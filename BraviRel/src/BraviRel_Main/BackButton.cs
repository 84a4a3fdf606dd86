/*
 * Raises the static OnClick event if it has subscribers, then plays the back-click sound.
 */
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine;

namespace BraviRel_Main
{
    public class BackButton : BraviRel.ButtonInterface
    {
        public delegate void ButtonEventHandler();

        public new static event ButtonEventHandler OnClick;


        public void ClickButton()
        {
            // Subscribers run before the sound is played.
            if (OnClick != null)
                OnClick();
            BraviRel.SoundManager.Instance.ButtonClick(BraviRel.SoundManager.Buttontype.BackClick);
        }
    }
}
