using BraviRel;
using BraviRel_Game;
using UnityEngine;

namespace BraviRel_Main
{
    public class MainMenu : MenuInterface
    {
        private ButtonInterface m_button;

        /// <summary>
        /// Maps each main-menu button type to the object that handles its click. Any type with no
        /// case here leaves m_button null.
        /// </summary>
        public MainMenu(BraviRelButtonManager_Main.ButtonType_Main buttonType)
        {
            switch(buttonType)
            {
                case BraviRelButtonManager_Main.ButtonType_Main.BrainOlympics: // 브레인 올림픽 시작 버튼
                    m_button = new BrainOlympicsButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.BrainMonitor: // 브레인 모니터 시작 버튼
                    m_button = new BrainMonitorButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.Training: // 트레이닝 모드 시작 버튼
                    m_button = new TrainingButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.SinglePlay: // 혼자 놀기 시작 버튼
                    m_button = new SinglePlayButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.Multiplayer: // 둘이 놀기 시작 버튼
                    m_button = new MultiplayerButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.MainBack: // 게임 모드 메인 뒤로가기 버튼
                    m_button = new BackButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.BackButton_GameSelection: // 게임 선택 뒤로가기 버튼
                    m_button = new BackButton_GameSelection();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.BackButton_MentalSelection: // 멘탈 선택 뒤로가기 버튼
                    m_button = new BackButton_MentalSelection();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.GameSelectionOK: // 게임 선택 OK 버튼
                    m_button = new GameSelectionOkButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.MentalSelectionOK: // 마인드 타입 선택 OK 버튼
                    m_button = new MentalSelectionOkButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.GamePlayBack: // 게임플레이 도중 뒤로가기 버튼
                    m_button = new GamePlayBackButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.GamePlayBackYes: // 게임플레이 도중 '나가기' 버튼
                    m_button = new GamePlayBackYesButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.GamePlayBackNo: // 게임플레이 도중 '도로 돌아가기' 버튼
                    m_button = new GamePlayBackNoButton();
                    break;
                case BraviRelButtonManager_Main.ButtonType_Main.SingleGameFeedbackOK:
                    m_button = new SingleGameFeedbackOKButton();
                    break;
                // An unlisted button type falls through to here, and ClickButton then throws a
                // NullReferenceException on the first click.
                default:
                    break;
            }
        }
        public void ClickButton()
        {
            // Delegates the click to the handler chosen in the constructor; this class holds no
            // behaviour of its own.
            m_button.ClickButton();
        }

    }
}
