using BraviRel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BraviRel_Main
{
    // Toggle -> node/MentalCode -> node/MentalImage -> item 형식으로 컴포넌트가 장착됨

    /// <summary>
    /// 멘탈 타입 선택시 선택한 멘탈 타입에 맞는 값을 전달
    /// </summary>
    public class MentalCodeToggle : MonoBehaviour, IPointerClickHandler
    {
        private Toggle m_toggle;

        /// <summary>
        /// The enum is cast to int when stored, so its numeric values are the codes that get saved.
        /// </summary>
        public SingleGameData.MentalCode m_mentalCode;

        #region Function

        void OnEnable()
        {
            if (m_toggle == null)
            {
                m_toggle = GetComponent<Toggle>();
            }

            // Every enabled toggle subscribes, and when the event fires each one is asked in turn.
            // Only toggles that are on write a value, so if several are on, the last handler
            // called decides the result.
            BraviRelButtonManager_Main.OnGetMentalCode += GetSelectMentalCode;
        }

        void OnDisable()
        {
            BraviRelButtonManager_Main.OnGetMentalCode -= GetSelectMentalCode;
        }

        // 마인드 타입를 선택하는 버튼을 누를 때 발동
        private void GetSelectMentalCode()
        {
            // Assumes a Toggle component exists on the same object; without one this line throws.
            if (m_toggle.isOn)
            {
                DataManagementManager.Instance.GetSingleGameData.SetMentalCode = (int)m_mentalCode;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Toggle);
        }

        #endregion
    }
}
