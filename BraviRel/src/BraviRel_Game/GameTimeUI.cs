/*
 * Shows the remaining game time as the fill of the Image on the same object, updated by
 * GameManager.OnGameTime. The fill is reset to zero whenever the component is enabled or disabled.
 */
using BraviRel;
using BraviRel_Main;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Game
{
    /// <summary>
    /// 게임에서 남은 시간을 이미지 필 어마운트로 표시
    /// </summary>
    public class GameTimeUI : MonoBehaviour
    {
        private Image m_image;

        #region Function

        private void OnEnable()
        {
            GameManager.OnGameTime += SetGameTime;

            if (m_image == null)
            {
                m_image = GetComponent<Image>();
            }

            // With no Image found the handler stays subscribed but every update returns early.
            if (m_image == null)
            {
                return;
            }

            m_image.fillAmount = 0;
        }

        private void OnDisable()
        {
            GameManager.OnGameTime -= SetGameTime;

            if (m_image == null)
            {
                return;
            }

            m_image.fillAmount = 0;
        }

        // 1초당 0.01665f만큼 감소
        private void SetGameTime(int time)
        {
            if (m_image == null)
            {
                return;
            }

            // The fill grows linearly with seconds: 60 gives 0.999, 30 gives 0.4995, and 0 empties
            // the image.
            m_image.fillAmount = (time * 0.01665f);
        }
        #endregion
    }
}
