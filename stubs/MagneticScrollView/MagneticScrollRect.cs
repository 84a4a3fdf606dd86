// Stand-in for the Magnetic Scroll View asset's MagneticScrollRect: its children are the elements; one is selected.
using UnityEngine;

namespace MagneticScrollView
{
    public class MagneticScrollRect : MonoBehaviour
    {
        private int m_currentSelectedIndex;

        public int CurrentSelectedIndex { get { return m_currentSelectedIndex; } }

        // Layout only: nothing is placed, as nothing is drawn.
        public void StartAutoArranging() { }

        public void ArrangeElements(bool instantly) { }

        public void ResetScroll() { ScrollTo(0); }

        public void ScrollForward() { ScrollTo(m_currentSelectedIndex + 1); }

        public void ScrollBack() { ScrollTo(m_currentSelectedIndex - 1); }

        // Selects the element at index, kept inside the elements.
        private void ScrollTo(int index)
        {
            if (index > transform.childCount - 1) index = transform.childCount - 1;
            if (index < 0) index = 0;
            m_currentSelectedIndex = index;
        }
    }
}
