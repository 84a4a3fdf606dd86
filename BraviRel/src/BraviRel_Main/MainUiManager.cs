/*
 * Sets up the main scene's UI on enable. It shows one of two start covers depending on
 * DataManagementManager.Instance.GetMainMenu and hands the three serialized minigame managers to
 * GameManager.Instance. It then follows GameManager.OnMainUiActive: true shows the menu pivot and
 * cover and hides the game UI, and false does the reverse.
 */
using BraviRel;
using BraviRel_Game;
using UnityEngine;

namespace BraviRel_Main
{
    /// <summary>
    /// Main 씬의 UI 상태를 관리
    /// </summary>
    public class MainUiManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_pivot;
        [SerializeField]
        private GameObject m_mainCover;
        [SerializeField]
        private GameObject m_gameUI;
        [SerializeField]
        private GameObject m_startCover_Main;
        [SerializeField]
        private GameObject m_startCover_Main2;

        // 미니게임 스크립트
        [SerializeField]
        public ShootingGameManager m_shootingGame;
        [SerializeField]
        public NationalFlagGameManager m_nationalFlagGame;
        [SerializeField]
        public WordGameManager m_wordGame;


        #region Function

        private void OnEnable()
        {
            GameManager.OnMainUiActive += UiActive;

            // Only the chosen cover is activated. Neither is deactivated here, so the other keeps
            // its scene state.
            if (DataManagementManager.Instance.GetMainMenu)
            {
                m_startCover_Main.SetActive(true);
            }
            else
            {
                m_startCover_Main2.SetActive(true);
            }

            // Needs GameManager.Instance to exist when this object enables. The assignments repeat
            // on every enable.
            GameManager.Instance.m_shootingGame = m_shootingGame;
            GameManager.Instance.m_nationalFlagGame = m_nationalFlagGame;
            GameManager.Instance.m_wordGame = m_wordGame;
        }

        private void OnDisable()
        {
            GameManager.OnMainUiActive -= UiActive;
        }

        private void UiActive(bool active)
        {
            m_pivot.SetActive(active);
            m_mainCover.SetActive(active);
            // The game UI is always the opposite of the menu pieces, so after each event only one
            // side is visible.
            m_gameUI.SetActive(!active);

            return;
        }
        #endregion
    }
}
