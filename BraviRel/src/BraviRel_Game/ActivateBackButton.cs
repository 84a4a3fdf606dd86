/*
 * Keeps the attached Button non-interactable until GameManager raises its game-start event, and
 * makes it non-interactable again on the game-end signal. The subscriptions exist only while the
 * component is enabled.
 */
using BraviRel_Main;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Game
{
    public class ActivateBackButton : MonoBehaviour
    {
        private Button m_button; //버튼

        private void OnEnable()
        {
            GameManager.OnGameStart += GameStart;
            GameManager.OnGameEndSignal += GameEnd;

            // The Button is looked up once and cached. If the object has none, every handler below
            // returns without effect.
            if (m_button == null && GetComponent<Button>() != null)
            {
                m_button = GetComponent<Button>();
            }

            if (m_button == null)
            {
                return;
            }

            // Each enable starts the button locked, so it cannot be used until the next game
            // start.
            m_button.interactable = false;
        }

        private void OnDisable()
        {
            GameManager.OnGameStart -= GameStart;
            GameManager.OnGameEndSignal -= GameEnd;
        }

        /// <summary>
        /// 게임이 시작되면 활성화
        /// </summary>
        private void GameStart()
        {
            if (m_button == null)
            {
                return;
            }

            m_button.interactable = true;
        }

        /// <summary>
        /// 각 페이지의 결과창 이동 시 비활성화 
        /// </summary>
        private void GameEnd()
        {
            if (m_button == null)
            {
                return;
            }

            m_button.interactable = false;
        }
    }
}
