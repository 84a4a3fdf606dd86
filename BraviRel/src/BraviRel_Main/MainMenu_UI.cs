/*
 * Switches the main menu between six screen objects and shows one at a time in answer to
 * BraviRelButtonManager_Main.OnSetMainMenuUI. Enabling subscribes and resets to the main screen
 * with every other screen hidden. Disabling unsubscribes and resets only the first four objects.
 */
using UnityEngine;

namespace BraviRel_Main
{
    /// <summary>
    /// MainMenu ui 컨트롤
    /// </summary>
    public class MainMenu_UI : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_main;
        [SerializeField]
        private GameObject m_brainOlympicsMain;
        [SerializeField]
        private GameObject m_gameSelection;
        [SerializeField]
        private GameObject m_mentalSelection;
        [SerializeField]
        private GameObject m_trainingMode;
        [SerializeField]
        private GameObject m_feedback;

        /// <summary>
        /// These values are used only by the switch in SetMainMenuUI. Adding a screen needs a new
        /// serialized field, a line that hides it, and a case here.
        /// </summary>
        public enum MainMenuUI_Name
        {
            main,
            brainOlympicsMain,
            GameSelection,
            MentalSelection,
            TrainingMode,
            Feedback,
        }

        #region Fuction
        private void OnEnable()
        {
            BraviRelButtonManager_Main.OnSetMainMenuUI += SetMainMenuUI;

            // All six are set explicitly, so a scene saved with another screen open still starts
            // on the main screen.
            m_main.SetActive(true);
            m_brainOlympicsMain.SetActive(false);
            m_gameSelection.SetActive(false);
            m_mentalSelection.SetActive(false);
            m_trainingMode.SetActive(false);
            m_feedback.SetActive(false);
        }

        private void OnDisable()
        {
            BraviRelButtonManager_Main.OnSetMainMenuUI -= SetMainMenuUI;

            // Only four screens are set here. m_trainingMode and m_feedback keep their state until
            // the next OnEnable hides them.
            m_main.SetActive(true);
            m_brainOlympicsMain.SetActive(false);
            m_gameSelection.SetActive(false);
            m_mentalSelection.SetActive(false);
        }

        // 로딩 화면 사용 여부
        private void SetLoadingUI(bool active)
        {

        }

        // 메인 화면 UI 만들기
        private void SetMainMenuUI(MainMenuUI_Name mainMenuUI)
        {
            // ui종류 끄기
            m_main.SetActive(false);
            m_brainOlympicsMain.SetActive(false);
            m_gameSelection.SetActive(false);
            m_mentalSelection.SetActive(false);
            m_trainingMode.SetActive(false);
            m_feedback.SetActive(false);

            // Every screen is hidden first, so after the switch only the requested one is active;
            // for example, Feedback leaves only m_feedback shown. A value outside the enum reaches
            // default and leaves all six hidden.
            switch (mainMenuUI)
            {
                case MainMenuUI_Name.main:
                    m_main.SetActive(true);
                    break;
                case MainMenuUI_Name.brainOlympicsMain:
                    m_brainOlympicsMain.SetActive(true);
                    break;
                case MainMenuUI_Name.GameSelection:
                    m_gameSelection.SetActive(true);
                    break;
                case MainMenuUI_Name.MentalSelection:
                    m_mentalSelection.SetActive(true);
                    break;
                case MainMenuUI_Name.TrainingMode:
                    m_trainingMode.SetActive(true);
                    break;
                case MainMenuUI_Name.Feedback:
                    m_feedback.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
