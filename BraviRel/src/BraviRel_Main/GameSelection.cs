/*
 * Feeds the magnetic scroll view's selected index to BraviRelButtonManager_Main's game-code
 * request while enabled. Each enable re-arranges the elements and resets the scroll position. On
 * disable, it unsubscribes and destroys the children of the index table object.
 */
using UnityEngine;
using UnityEngine.UI;
using BraviRel;

namespace BraviRel_Main
{
    public class GameSelection : MonoBehaviour
    {
        public Button m_scrollForward;
        public Button m_scrollBack;
        public MagneticScrollView.MagneticScrollRect m_magneticScroll;
        public GameObject m_indexTable;

        private void OnEnable()
        {
            BraviRelButtonManager_Main.OnGetGameCode += GetCurrentSelectedIndex;

            m_magneticScroll.StartAutoArranging();
            m_magneticScroll.ArrangeElements(true);
            m_magneticScroll.ResetScroll();
        }

        private void OnDisable()
        {
            BraviRelButtonManager_Main.OnGetGameCode -= GetCurrentSelectedIndex;

            foreach (Transform child in m_indexTable.transform)
            {
                if (child == m_indexTable)
                    return;

                if (child == null)
                    return;

                DestroyObject(child.gameObject);
            }
        }

        /// <summary>
        /// The value returned is the raw scroll index with no mapping, so element order in the
        /// scroll decides which game code is reported.
        /// </summary>
        private int GetCurrentSelectedIndex()
        {
            return m_magneticScroll.CurrentSelectedIndex;
        }
    }
}
