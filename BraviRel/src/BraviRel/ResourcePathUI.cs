/*
 * Keeps the asset paths of the UI prefabs as fixed strings and hands each one out through a
 * read-only property; nothing is computed. The paths have no file extension and are grouped by
 * folder: menus under Prefab/UI/Menu, popups under Prefab/UI/Popup, and the login menu under
 * Prefab/Title. Every instance holds the same values, since the fields are readonly and set only
 * by their initializers.
 */
using UnityEngine;

namespace BraviRel
{
    /// <summary>
    /// UI Prefab들의 경로를 담고 있는 Class
    /// </summary>
    public class ResourcePathUI
    {

        public GameObject m_obj;

        /// <summary>
        /// Unlike the other menus, this prefab lives under Prefab/Title; GetLoginMenuPath returns
        /// it, and it is a different prefab from m_login.
        /// </summary>
        private readonly string m_loginMenu = "Prefab/Title/01.LoginMenu";
        private readonly string m_mainMenu = "Prefab/UI/Menu/MainMenu";
        private readonly string m_otherMenu = "Prefab/UI/Menu/OtherMenu";
        private readonly string m_findIDMenu = "Prefab/UI/Menu/FindMenu_ID";
        private readonly string m_findPWMenu = "Prefab/UI/Menu/FindMenu_PW";
        private readonly string m_signUpMenu = "Prefab/UI/Menu/SignUpMenu";
        private readonly string m_olympicMenu = "Prefab/UI/Menu/OlympicMenu";
        private readonly string m_olympicPlayMenu = "Prefab/UI/Menu/OlympicPlayMenu";
        private readonly string m_gamePlayMenu = "Prefab/UI/Menu/GamePlayMenu";
        /// <summary>
        /// The three game variants share the GamePlayMenu prefix with one suffix each: _shooting,
        /// _FlagGame and _WordGame.
        /// </summary>
        private readonly string m_gamePlayMenuShooting = "Prefab/UI/Menu/GamePlayMenu_shooting";
        private readonly string m_gamePlayMenuPAIR = "Prefab/UI/Menu/GamePlayMenu_FlagGame";
        private readonly string m_gamePlayMenuWord = "Prefab/UI/Menu/GamePlayMenu_WordGame";
        /// <summary>
        /// m_monitoringMenu holds the MentalMonitoringMenu path and is returned by
        /// GetMonitoringMenu; m_monitoringAttentionMenu holds the MonitoringMenu path and is
        /// returned by GetRealTimeMonitoringMenu.
        /// </summary>
        private readonly string m_monitoringMenu = "Prefab/UI/Menu/MentalMonitoringMenu";
        private readonly string m_monitoringAttentionMenu = "Prefab/UI/Menu/MonitoringMenu";
        private readonly string m_trainingMenu = "Prefab/UI/Menu/TrainingMenu";
        private readonly string m_trainingModeFeedback = "Prefab/UI/Menu/TrainingModeFeedback";

        /// <summary>
        /// A separate prefab from the LoginMenu under Prefab/Title, returned by GetLoginPath.
        /// </summary>
        private readonly string m_login = "Prefab/UI/Menu/Login";
        /// <summary>
        /// The two loading prefabs, the general one and the monitoring one, returned by
        /// GetLoadingMenu and GetMonitorinLoadingMenu.
        /// </summary>
        private readonly string m_loadResourceUI = "Prefab/UI/Menu/LoadingMenu";
        private readonly string m_monitorinLoadResourceUI = "Prefab/UI/Menu/MonitoringLoadingMenu";

        /// <summary>
        /// Popup prefabs, all under Prefab/UI/Popup; the getters for these four are named after the
        /// popup with no Path suffix.
        /// </summary>
        private readonly string m_failPopupWindow = "Prefab/UI/Popup/FailPopupWindow";
        private readonly string m_successPopupWindow = "Prefab/UI/Popup/SuccessPopupWindow";
        private readonly string m_queryPopupWindow = "Prefab/UI/Popup/QueryPopupWindow";
        private readonly string m_bluetoothPopupWindow = "Prefab/UI/Popup/BluetoothPopupWindow";

        /// <summary>
        /// The three Mindwave Mobile popups, also under Prefab/UI/Popup.
        /// </summary>
        private readonly string m_mindwaveMobileConnectionError = "Prefab/UI/Popup/MindwaveMobileConnectionError";
        private readonly string m_mindwaveMobileConnectionFailed = "Prefab/UI/Popup/MindwaveMobileConnectionFailed";
        private readonly string m_mindwaveMobileDisConnected = "Prefab/UI/Popup/MindwaveMobileDisConnected";

        /// <summary>
        /// Each getter below returns its field unchanged; there are no setters, so a path can only
        /// be changed in its initializer.
        /// </summary>
        public string GetLoginMenuPath
        {
            get
            {
                return m_loginMenu;
            }
        }
        public string GetMainMenuPath
        {
            get
            {
                return m_mainMenu;
            }
        }
        public string GetOtherMenuPath
        {
            get
            {
                return m_otherMenu;
            }
        }
        /// <summary>
        /// Returns the Menu/Login prefab, not the Title/01.LoginMenu one returned by
        /// GetLoginMenuPath.
        /// </summary>
        public string GetLoginPath
        {
            get
            {
                return m_login;
            }
        }
        public string GetFindIDPath
        {
            get
            {
                return m_findIDMenu;
            }
        }
        public string GetFindPWPath
        {
            get
            {
                return m_findPWMenu;
            }
        }
        /// <summary>
        /// Returns the FailPopupWindow path; the Success, Query and Bluetooth getters below follow
        /// the same naming.
        /// </summary>
        public string GetFailPopupWindow
        {
            get
            {
                return m_failPopupWindow;
            }
        }
        public string GetSuccessPopupWindow
        {
            get
            {
                return m_successPopupWindow;
            }
        }
        public string GetQueryPopupWindow
        {
            get
            {
                return m_queryPopupWindow;
            }
        }
        public string GetBluetoothPopupWindow
        {
            get
            {
                return m_bluetoothPopupWindow;
            }
        }
        public string GetSignUpMenu
        {
            get
            {
                return m_signUpMenu;
            }
        }
        public string GetOlympicMenu
        {
            get
            {
                return m_olympicMenu;
            }
        }
        /// <summary>
        /// Returns the MentalMonitoringMenu path.
        /// </summary>
        public string GetMonitoringMenu
        {
            get
            {
                return m_monitoringMenu;
            }
        }
        /// <summary>
        /// Returns the MonitoringMenu path held in m_monitoringAttentionMenu.
        /// </summary>
        public string GetRealTimeMonitoringMenu
        {
            get
            {
                return m_monitoringAttentionMenu;
            }
        }
        public string GetTrainingMenu
        {
            get
            {
                return m_trainingMenu;
            }
        }
        public string GetTrainingModeFeedback
        {
            get
            {
                return m_trainingModeFeedback;
            }
        }
        public string GetOlympicPlayMenu
        {
            get
            {
                return m_olympicPlayMenu;
            }
        }
        public string GetGamePlayMenu
        {
            get
            {
                return m_gamePlayMenu;
            }
        }
        public string GetGamePlayMenuShooting
        {
            get
            {
                return m_gamePlayMenuShooting;
            }
        }
        /// <summary>
        /// Returns the GamePlayMenu_FlagGame path.
        /// </summary>
        public string GetGamePlayMenuPAIR
        {
            get
            {
                return m_gamePlayMenuPAIR;
            }
        }
        public string GetGamePlayMenuWord
        {
            get
            {
                return m_gamePlayMenuWord;
            }
        }
        /// <summary>
        /// Returns the MindwaveMobileConnectionError path.
        /// </summary>
        public string GetMindwaveMobileConnectionError
        {
            get
            {
                return m_mindwaveMobileConnectionError;
            }
        }
        public string GetMindwaveMobileConnectionFailed
        {
            get
            {
                return m_mindwaveMobileConnectionFailed;
            }
        }
        public string GetMindwaveMobileDisConnected
        {
            get
            {
                return m_mindwaveMobileDisConnected;
            }
        }
        /// <summary>
        /// Returns the general LoadingMenu path held in m_loadResourceUI.
        /// </summary>
        public string GetLoadingMenu
        {
            get
            {
                return m_loadResourceUI;
            }
        }
        /// <summary>
        /// Returns the MonitoringLoadingMenu path.
        /// </summary>
        public string GetMonitorinLoadingMenu
        {
            get
            {
                return m_monitorinLoadResourceUI;
            }
        }
    }//End of Class
}//End of Namespace
