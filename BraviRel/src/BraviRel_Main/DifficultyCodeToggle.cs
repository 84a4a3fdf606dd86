/*
 * Writes the chosen difficulty into the single-game data. While enabled, each toggle answers
 * BraviRelButtonManager_Main's difficulty request, and only a toggle that is on writes its code.
 * Clicks play the toggle sound.
 */
using UnityEngine;
using UnityEngine.UI;
using BraviRel;

namespace BraviRel_Main
{
    public class DifficultyCodeToggle : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        private Toggle m_toggle;
        public SingleGameData.DifficultyCode m_difficultyCode;

        private void OnEnable()
        {
            if (m_toggle == null)
            {
                // The Toggle is looked up once and cached, so later enables reuse it and the
                // component must sit on the same GameObject.
                m_toggle = GetComponent<Toggle>();
            }

            BraviRelButtonManager_Main.OnGetDifficultyCode += GetSelectDifficultyCode;
        }

        private void OnDisable()
        {
            BraviRelButtonManager_Main.OnGetDifficultyCode -= GetSelectDifficultyCode;
        }

        /// <summary>
        /// If several toggles are on when the request fires, each writes in turn and the last
        /// handler to run decides the stored code.
        /// </summary>
        private void GetSelectDifficultyCode()
        {
            if (m_toggle.isOn)
            {
                DataManagementManager.Instance.GetSingleGameData.SetDifficultyCode = (int)m_difficultyCode;
            }
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Toggle);
        }
    }
}
