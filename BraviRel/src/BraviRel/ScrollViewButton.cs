/*
 * Keeps the forward and back buttons of a magnetic scroll view in step with its selected element:
 * back is disabled on the first element, forward on the last, and both are enabled in between.
 * Enabling resets the scroll to its start, and disabling restores the first-element button state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class ScrollViewButton : MonoBehaviour
    {
        public Button m_scrollForward;

        public Button m_scrollBack;

        public MagneticScrollView.MagneticScrollRect m_magneticScroll;

        /// <summary>
        /// Must equal the number of scroll elements; the last index is m_scrollLength - 1. With a
        /// length of 1 the first-element branch wins, so forward stays enabled.
        /// </summary>
        public int m_scrollLength;

        private void OnEnable()
        {
            m_magneticScroll.StartAutoArranging();
            m_magneticScroll.ArrangeElements(true);
            m_magneticScroll.ResetScroll();
        }

        /// <summary>
        /// Leaves the buttons as Update sets them for index 0.
        /// </summary>
        private void OnDisable()
        {
            if (m_scrollBack.interactable) {
                m_scrollBack.interactable = false;
            }
            if (!m_scrollForward.interactable) {
                m_scrollForward.interactable=true;
            }
        }

        void Update()
        {
            if (m_magneticScroll == null) {
                return;
            }
            if (m_magneticScroll.CurrentSelectedIndex == 0)
            {
                // Each flag is only written when it would change.
                if (m_scrollBack.interactable)
                {
                    m_scrollBack.interactable = false;
                }
                if (!m_scrollForward.interactable)
                {
                    m_scrollForward.interactable = true;
                }
            }
            else if (m_magneticScroll.CurrentSelectedIndex == m_scrollLength-1)
            {
                if (m_scrollForward.interactable)
                {
                    m_scrollForward.interactable = false;
                }
                if (!m_scrollBack.interactable)
                {
                    m_scrollBack.interactable = true;
                }
            }
            else
            {
                if (!m_scrollBack.interactable)
                {
                    m_scrollBack.interactable = true;
                }
                if (!m_scrollForward.interactable)
                {
                    m_scrollForward.interactable = true;
                }
            }
        }

        public void ButtonClick()
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Toggle);
        }
    }
}
