/*
 * Handles the main scene's buttons. A click sets the play mode in DataManagementManager, switches
 * the menu panel through OnSetMainMenuUI, opens or closes popups through OnSetMainPopup and
 * OnOffMainPopup, or starts and stops GameManager. The usual path is: choose a mode, store the
 * game code at GameSelection, gather the other codes at MentalSelection, then let
 * TrainingGameStartButtonClick open the GameStart popup and start the game. Leaving, feedback and
 * SetFeedback stop the game. Subscriptions are made in OnEnable and removed in OnDisable.
 */
using BraviRel;
using UnityEngine;

namespace BraviRel_Main
{
    /// <summary>
    /// Main 씬의 버튼 이벤트를 받아 메뉴, 팝업, 게임을 진행
    /// </summary>
    public class BraviRelButtonManager_Main : MonoBehaviour
    {
        private static BraviRelButtonManager_Main _instance;

        public static BraviRelButtonManager_Main Instance
        {
            get
            {
                // Same lazy lookup as the title manager: a destroyed instance counts as missing,
                // and a newly created one is not kept across scene loads here.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(BraviRelButtonManager_Main)) as BraviRelButtonManager_Main;

                    if (!_instance)
                    {
                        var go = new GameObject();

                        go.name = "BraviRelButtonManager_Main";

                        _instance = go.AddComponent(typeof(BraviRelButtonManager_Main)) as BraviRelButtonManager_Main;
                    }
                }

                return _instance;
            }
        }

        public enum ButtonType_Main
        {
            BrainOlympics,
            BrainMonitor,
            Training,
            SinglePlay,
            Multiplayer,
            MainBack,
            BackButton_GameSelection,
            BackButton_MentalSelection,
            GameSelectionOK,
            MentalSelectionOK,
            GamePlayBack,
            GamePlayBackYes,
            GamePlayBackNo,
            SingleGameFeedbackOK
        }

        /// <summary>
        /// Returns the selected game's code. GameSelectionOkClick stores it only when a handler is
        /// attached; otherwise the earlier code stays.
        /// </summary>
        public delegate int GameCodeEventHandler();
        public static event GameCodeEventHandler OnGetGameCode;

        public delegate void CodeEventHandler();
        /// <summary>
        /// These handlers return nothing; MentalSelectionOkClick reads the codes back from
        /// DataManagementManager's SingleGameData afterwards.
        /// </summary>
        public static event CodeEventHandler OnGetMentalCode;
        public static event CodeEventHandler OnGetDifficultyCode;

        public delegate void MainMenuUIEventHandler(MainMenu_UI.MainMenuUI_Name mainMenuUI);
        public static event MainMenuUIEventHandler OnSetMainMenuUI;

        public delegate void UiEventHandler(System.Action action);
        public static event UiEventHandler OnStartUiAnimation;

        public delegate void MainPopupUIEventHandler(MainPopupManager.MainPopupUI mainPopupUI);
        public static event MainPopupUIEventHandler OnSetMainPopup;
        public static event MainPopupUIEventHandler OnOffMainPopup;

        #region Function

        /// <summary>
        /// Each subscription is mirrored in OnDisable, since the static button events would
        /// otherwise keep calling this component.
        /// </summary>
        private void OnEnable()
        {
            BrainOlympicsButton.OnClick += BrainOlympicsClick;
            BrainMonitorButton.OnClick += BrainMonitorClick;
            TrainingButton.OnClick += TrainingClick;
            SinglePlayButton.OnClick += SinglePlayClick;
            MultiplayerButton.OnClick += MultiplayerClick;
            BackButton.OnClick += MainBackClick;
            BackButton_GameSelection.OnClick += BackGameSelectionClick;
            BackButton_MentalSelection.OnClick += BackMentalSelectionClick;
            GameSelectionOkButton.OnClick += GameSelectionOkClick;
            MentalSelectionOkButton.OnClick += MentalSelectionOkClick;
            GamePlayBackButton.OnClick += GamePlayBackClick;
            GamePlayBackYesButton.OnClick += GamePlayBackYesClick;
            GamePlayBackNoButton.OnClick += GamePlayBackNoClick;
            SingleGameFeedbackOKButton.OnClick += SingleGameFeedbackOkClick;
        }

        private void OnDisable()
        {
            BrainOlympicsButton.OnClick -= BrainOlympicsClick;
            BrainMonitorButton.OnClick -= BrainMonitorClick;
            TrainingButton.OnClick -= TrainingClick;
            SinglePlayButton.OnClick -= SinglePlayClick;
            MultiplayerButton.OnClick -= MultiplayerClick;
            BackButton.OnClick -= MainBackClick;
            BackButton_GameSelection.OnClick -= BackGameSelectionClick;
            BackButton_MentalSelection.OnClick -= BackMentalSelectionClick;
            GameSelectionOkButton.OnClick -= GameSelectionOkClick;
            MentalSelectionOkButton.OnClick -= MentalSelectionOkClick;
            GamePlayBackButton.OnClick -= GamePlayBackClick;
            GamePlayBackYesButton.OnClick -= GamePlayBackYesClick;
            GamePlayBackNoButton.OnClick -= GamePlayBackNoClick;
            SingleGameFeedbackOKButton.OnClick -= SingleGameFeedbackOkClick;
        }

        /// <summary>
        /// These three helpers do nothing when no one is subscribed, so a missing panel or popup
        /// manager silently drops the request.
        /// </summary>
        private void SetMainMenuUI(MainMenu_UI.MainMenuUI_Name mainMenuUI)
        {
            if (OnSetMainMenuUI != null)
                OnSetMainMenuUI(mainMenuUI);
        }

        private void SetMainPopup(MainPopupManager.MainPopupUI mainPopupUI)
        {
            if (OnSetMainPopup != null)
                OnSetMainPopup(mainPopupUI);
        }

        private void OffMainPopup(MainPopupManager.MainPopupUI mainPopupUI)
        {
            if (OnOffMainPopup != null)
                OnOffMainPopup(mainPopupUI);
        }

        private void BrainOlympicsClick()
        {
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.brainOlympicsMain);
        }

        private void BrainMonitorClick()
        {
            // Starts brain monitoring through the UI manager without changing the menu panel.
            BraviRelUIManager.Instance.StartBrainMonitoring(true);
        }

        private void TrainingClick()
        {
            // The mode is stored before the panel switch and the playlist download, so both run
            // with Training already set.
            DataManagementManager.Instance.SetModeType = DataManagementManager.ModeType.Training;
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.TrainingMode);
            BraviRelTrainingManager.instance.DownloadPlaylist(true);
        }

        // 둘이 놀기는 혼자 놀기와 같은 길로 진행
        private void SinglePlayClick()
        {
            DataManagementManager.Instance.SetModeType = DataManagementManager.ModeType.Single;
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.GameSelection);
        }

        private void MultiplayerClick()
        {
            // The Multi mode stored here is what SingleGameFeedbackOkClick later passes to
            // StopGame.
            DataManagementManager.Instance.SetModeType = DataManagementManager.ModeType.Multi;
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.GameSelection);
        }

        private void MainBackClick()
        {
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.main);
        }

        private void BackGameSelectionClick()
        {
            // Going back from game selection returns to the brain-olympics panel, not to main.
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.brainOlympicsMain);
        }

        private void BackMentalSelectionClick()
        {
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.GameSelection);
        }

        private void GameSelectionOkClick()
        {
            // Without a subscriber, the game code left from an earlier selection is used.
            if (OnGetGameCode != null)
                DataManagementManager.Instance.GetSingleGameData.SetGameCode = OnGetGameCode();

            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.MentalSelection);
        }

        private void MentalSelectionOkClick()
        {
            // Since nothing is returned here, any selection these handlers make must already be in
            // SingleGameData before it is read below.
            if (OnGetMentalCode != null)
                OnGetMentalCode();
            if (OnGetDifficultyCode != null)
                OnGetDifficultyCode();

            SingleGameData singleGameData = DataManagementManager.Instance.GetSingleGameData;
            // The game starts with the stored codes; per SingleGameData's enums, mental and
            // difficulty codes 0 to 2 mean focus, meditation, zen and easy, normal, hard.
            TrainingGameStartButtonClick(singleGameData.GetGameCode, singleGameData.GetMentalCode, singleGameData.GetDifficultyCode);
        }

        // 게임 정지 후 GameOff 팝업, 닫힐 때 MainPopupManager가 정지를 푼다
        private void GamePlayBackClick()
        {
            GameManager.Instance.SetButtonStop = true;
            SetMainPopup(MainPopupManager.MainPopupUI.GameOff);
        }

        private void GamePlayBackNoClick()
        {
            // Only closes the popup; StopGame is not called, so the current game continues.
            OffMainPopup(MainPopupManager.MainPopupUI.GameOff);
        }

        // 나가기는 모드와 관계없이 메뉴로 돌아감
        private void GamePlayBackYesClick()
        {
            OffMainPopup(MainPopupManager.MainPopupUI.GameOff);
            GameManager.Instance.StopGame(DataManagementManager.ModeType.NoGames);
        }

        private void SingleGameFeedbackOkClick()
        {
            OffMainPopup(MainPopupManager.MainPopupUI.SingleGameFeedback);
            // Unlike the exit path, the stored mode is passed to StopGame here, so Single, Multi
            // or Training reaches it as set.
            GameManager.Instance.StopGame(DataManagementManager.Instance.GetModeType);
        }

        public void TrainingGameStartButtonClick(int gameCode, int mentalCode, int difficulty)
        {
            // Public, so a caller can start a game directly with its own codes and skip the
            // selection panels; the popup is requested before StartGame is called.
            SetMainPopup(MainPopupManager.MainPopupUI.GameStart);
            GameManager.Instance.StartGame(gameCode, mentalCode, difficulty);
        }

        // 트레이닝 종료: 메인 UI를 되돌리고 리포트 화면 표시
        public void SetFeedback()
        {
            // Passes NoGames, like the exit path, not the stored mode.
            GameManager.Instance.StopGame(DataManagementManager.ModeType.NoGames);
            SetMainMenuUI(MainMenu_UI.MainMenuUI_Name.Feedback);
        }
        #endregion
    }
}
