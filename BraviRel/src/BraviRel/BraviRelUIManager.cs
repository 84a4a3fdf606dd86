/*
 * Drives the app's screen flow as one MonoBehaviour that other code reaches through a lazily
 * found-or-created singleton. Each screen or popup prefab is loaded from Resources only on first
 * request, then kept in an object pool and reused. Most screen activations push an entry onto a
 * history list, and the back, revert and headset-warning logic all read the last entry of that
 * list. Loading is asynchronous: an activation method first starts a loading coroutine and
 * returns, and the coroutine then calls that same method again. By then the pooled object exists,
 * so the second call takes the activation path. Headset state reports arrive through a static
 * event and show or hide three warning popups, but only while an in-session screen is current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MindType;

namespace BraviRel
{
    public class BraviRelUIManager : MonoBehaviour
    {
        /// <summary>
        /// Defines two ordering values.
        /// </summary>
        public enum OrderUI
        {
            /// <summary>
            /// Values start at 1.
            /// </summary>
            Remove      = 1,
            /// <summary>
            /// Takes the value 2, one above Remove.
            /// </summary>
            Previous    ,
        }

        /// <summary>
        /// Values are used as indices into m_popupMessage, so they must stay 0 and 1 to fit its
        /// two-element array.
        /// </summary>
        public enum PopupMessage
        {
            Title       = 0,
            Message     ,
        }

        /// <summary>
        /// The enum names double as the names given to instantiated screen objects and as the
        /// lookup keys passed to the object pool, so renaming a member changes which object is
        /// found.
        /// </summary>
        public enum StateUI
        {
            LoginMenu                       = 0,    //로그인 화면
            OtherMenu                       = 1,    //기타 화면
            MainMenu                        = 2,    //메인 메뉴 화면
            GameMenu                        = 3,    //게임 모드 화면
            SignUp                          = 4,    //회원가입화면
            Popup                           = 5,    //팝업창 화면
            FindID                          = 6,    //ID찾는 화면
            FindPW                          = 7,    //PW찾는 화면
            BrainOlympicsMainScreen         = 8,    //두뇌올림픽 메인화면
            OlympicPlayMenu                 = 9,    //두뇌올림픽 플레이순서 화면
            GamePlayMenu                    = 10,   //게임화면
            LoadResource                    = 11,   //게임화면로딩
            BrainMonitoring                 = 12,   //두뇌모니터링 메인화면
            MonitoringAttentionMenu         = 13,   //질병의심도 측정 화면
            BrainMonitoringLoadResource     = 14,   //질병의심도 측정 화면의 로딩화면
            GamePlayMenuShooting            = 15,   //총 게임화면
            GamePlayMenuPAIR                = 16,   //짝찾기 게임화면
            GamePlayMenuWord                = 17,   //단어 게임화면
            TrainingMenu                    = 18,   //훈련하기 화면
            TrainingModeFeedback            = 19,   //훈련모드 피드백 화면
            /// <summary>
            /// Never pushed by any method here; it is only a value past the screen entries.
            /// </summary>
            None                            = 20,
        }

        /// <summary>
        /// Chooses which pool slot LoadUI stores a freshly instantiated prefab in; UI goes to the
        /// general by-name storage, and each other value has a dedicated popup slot.
        /// </summary>
        public enum TypeUI
        {
            UI                              = 0,
            FailPopup                       = 1,
            SuccessPopup                    = 2,
            QueryPopup                      = 3,
            BluetoothPopup                  = 4,
            MindwaveMobileConnectionError   = 5,
            MindwaveMobileConnectionFailed  = 6,
            MindwaveMobileDisConnected      = 7,
        }

        /// <summary>
        /// Backing field for Instance; Unity's overloaded boolean test also treats a destroyed
        /// component as missing.
        /// </summary>
        private static BraviRelUIManager _instance;

        /// <summary>
        /// Returns the existing manager if one is cached or present in the scene, otherwise builds
        /// a new GameObject carrying the component so callers never get null.
        /// </summary>
        public static BraviRelUIManager Instance
        {
            get
            {
                if (!_instance)
                {
                    // Searches the loaded scene, so a manager placed in the scene is preferred
                    // over creating one.
                    _instance = FindObjectOfType(typeof(BraviRelUIManager)) as BraviRelUIManager;

                    if (!_instance)
                    {
                        var obj = new GameObject();
                        obj.name = "BraviRelUIManager";
                        // The created object has no parent, and every UI loaded later is parented
                        // under it.
                        _instance = obj.AddComponent(typeof(BraviRelUIManager)) as BraviRelUIManager;
                    }
                }
                return _instance;
            }
        }

		/// <summary>
		/// Filled by SetPopupMessage and read each time a text popup is shown; entries stay null
		/// until first set and otherwise keep the last title and message, so a popup shown without
		/// a new SetPopupMessage repeats the previous text.
		/// </summary>
		private string[] m_popupMessage = new string[2];                        //팝업창에 나올 메시지
        /// <summary>
        /// Exposes the single FailMessage instance created with the manager; callers get that
        /// shared object, not a new one.
        /// </summary>
        public FailMessage GetFailMessage{ get{ return m_failMessage; } }       //실패메시지 패킷을 외부에서 가져갈때 메소드
        private FailMessage m_failMessage = new FailMessage();                  //실패메시지 패킷

        /// <summary>
        /// Screen history used as a stack: the last element is the current screen and the one
        /// before it is where back navigation returns.
        /// </summary>
        private List<StateUI> m_stateUI = new List<StateUI>();                  //현재 UI 상태값을 저장하는 리스트
        private ResourcePathUI m_resourcePathUI = new ResourcePathUI();         //리소스를 불러오기 위한 경로와 파일명을 정의한 클래스
        private ObjectPoolUI m_objectPoolUI = new ObjectPoolUI();               //UI오브젝트를 저장해 두고 있는 클래스

        /// <summary>
        /// Last headset state that was acted on; ThinkgearStateUI compares each report against it
        /// so a repeated state does nothing.
        /// </summary>
        private BraviRelThinkgearManager.ThinkgearStateType m_saveThinkgearStateType = BraviRelThinkgearManager.ThinkgearStateType.None;     //thinkgear상태값을 임시 저장하는 변수


        /// <summary>
        /// Write-only setter that lets outside code overwrite the remembered state, for example to
        /// None, so that the next report is handled even if its value matches the old one.
        /// </summary>
        public BraviRelThinkgearManager.ThinkgearStateType SetThinkgearState{ set { m_saveThinkgearStateType = value; } }

        #region UI Event
        public delegate void ActiveBackButtonEventHandler(bool value);
        /// <summary>
        /// Raised after every push or pop of the history with true when more than one screen is
        /// stacked, so listeners can show or hide a back button; static, so subscribers attach
        /// without a manager reference.
        /// </summary>
        public static event ActiveBackButtonEventHandler OnActiveBackButton;    //뒤로가기 버튼 활성화/비활성화 이벤트

        public delegate void MailEventHandler(string value);
        /// <summary>
        /// Carries an email address to whatever UI listens for it; raised only by
        /// MailCertificationActivationUI.
        /// </summary>
        public static event MailEventHandler OnActiveUI;                        //메일 인증 UI 활성화
        #endregion


		private void Awake()
        {
        }

		/// <summary>
		/// Subscribing here and unsubscribing in OnDisable keeps the static event from calling into
		/// a disabled or destroyed manager.
		/// </summary>
		private void OnEnable()
        {
            BraviRelThinkgearManager.OnThinkgearState += ThinkgearStateUI;
        }

		private void OnDisable ()
        {
            BraviRelThinkgearManager.OnThinkgearState -= ThinkgearStateUI;
        }


        //thinkgear 관련 처리
        private void ThinkgearStateUI(BraviRelThinkgearManager.ThinkgearStateType nowThinkgearState)
        {
            // Warnings are handled only while the top of the history is one of these in-session
            // screens. A report that arrives before any screen is pushed is ignored.
            if (m_stateUI.Count == 0) { return; }
            // Comparing the ToString names gives the same result as comparing the enum values,
            // because every StateUI name is distinct.
            if (m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.BrainOlympicsMainScreen.ToString()) ||
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.OlympicPlayMenu.ToString()) || 
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.GamePlayMenu.ToString()) ||
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.BrainMonitoring.ToString()) ||
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.TrainingMenu.ToString()) ||
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.TrainingModeFeedback.ToString()) ||
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MonitoringAttentionMenu.ToString()) || 
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.GamePlayMenuShooting.ToString()) || 
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.GamePlayMenuPAIR.ToString()) || 
                m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.GamePlayMenuWord.ToString()))
            {
                // Because of this check, a warning popup the user has dismissed is not shown again
                // until the state changes to something else and back.
                if (m_saveThinkgearStateType.Equals(nowThinkgearState)) { return; }             //동일한 thinkgear상태값이면 로직을 탈피하고 아니면 새로운 상태값을 대입
                m_saveThinkgearStateType = nowThinkgearState;

                switch (nowThinkgearState)
                {
                    // Good hides whichever of the three warning popups has been created and is
                    // currently visible.
                    case BraviRelThinkgearManager.ThinkgearStateType.Good:     //Thinkgear Good
                        if (m_objectPoolUI.IsMindwaveMobileConnectionError && m_objectPoolUI.GetMindwaveMobileConnectionError.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionError.SetActive(false); }
                        if (m_objectPoolUI.IsMindwaveMobileConnectionFailed && m_objectPoolUI.GetMindwaveMobileConnectionFailed.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionFailed.SetActive(false); }
                        if (m_objectPoolUI.IsMindwaveMobileDisConnected && m_objectPoolUI.GetMindwaveMobileDisConnected.activeSelf) { m_objectPoolUI.GetMindwaveMobileDisConnected.SetActive(false); }
                        break;
                    // Each bad state hides the other two warnings before showing its own, so at
                    // most one of the three is requested visible at a time.
                    case BraviRelThinkgearManager.ThinkgearStateType.Power:     //Thinkgear connection Failed
                        if (m_objectPoolUI.IsMindwaveMobileConnectionError && m_objectPoolUI.GetMindwaveMobileConnectionError.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionError.SetActive(false); }
                        if (m_objectPoolUI.IsMindwaveMobileDisConnected && m_objectPoolUI.GetMindwaveMobileDisConnected.activeSelf) { m_objectPoolUI.GetMindwaveMobileDisConnected.SetActive(false); }                        
                        StartMindwaveMobileConnectionFailed();
                        break;
                    case BraviRelThinkgearManager.ThinkgearStateType.Desorption:     //Thinkgear connection DisConnected
                        if (m_objectPoolUI.IsMindwaveMobileConnectionError && m_objectPoolUI.GetMindwaveMobileConnectionError.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionError.SetActive(false); }
                        if (m_objectPoolUI.IsMindwaveMobileConnectionFailed && m_objectPoolUI.GetMindwaveMobileConnectionFailed.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionFailed.SetActive(false); }                        
                        StartMindwaveMobileDisConnected();
                        break;
                    case BraviRelThinkgearManager.ThinkgearStateType.Poor:     //Thinkgear Poor code value
                        if (m_objectPoolUI.IsMindwaveMobileConnectionFailed && m_objectPoolUI.GetMindwaveMobileConnectionFailed.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionFailed.SetActive(false); }
                        if (m_objectPoolUI.IsMindwaveMobileDisConnected && m_objectPoolUI.GetMindwaveMobileDisConnected.activeSelf) { m_objectPoolUI.GetMindwaveMobileDisConnected.SetActive(false); }                        
                        StartMindwaveMobileConnectionError();                        
                        break;

                }
            }
            else
            {
                // Outside the in-session screens, any visible warning is cleared regardless of the
                // reported state.
                if (m_objectPoolUI.IsMindwaveMobileConnectionError && m_objectPoolUI.GetMindwaveMobileConnectionError.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionError.SetActive(false); }
                if (m_objectPoolUI.IsMindwaveMobileConnectionFailed && m_objectPoolUI.GetMindwaveMobileConnectionFailed.activeSelf) { m_objectPoolUI.GetMindwaveMobileConnectionFailed.SetActive(false); }                        
                if (m_objectPoolUI.IsMindwaveMobileDisConnected && m_objectPoolUI.GetMindwaveMobileDisConnected.activeSelf) { m_objectPoolUI.GetMindwaveMobileDisConnected.SetActive(false); }
                // Resetting to None means that returning to an in-session screen with an unchanged
                // bad state still shows its warning at the next report.
                SetThinkgearState = BraviRelThinkgearManager.ThinkgearStateType.None;
            }
        }        

        //팝업창에 나올 메시지 셋팅
        public void SetPopupMessage(string title, string message)
        {
			// Only stores the text; it is applied the next time StartFailPopupWindow,
			// StartSuccessPopupWindow, StartQueryPopupWindow or StartBluetoothPopupWindow shows a
			// popup.
			m_popupMessage[(int)PopupMessage.Title] = title;
			m_popupMessage[(int)PopupMessage.Message] = message;
        }

        #region Load UI and Object UI        
        //UI를 로딩하는 부분
        private IEnumerator LoadUI(StateUI stateUI, string path, TypeUI type, System.Action action)
        {
            // Loads the prefab asynchronously; the while loop below yields one frame at a time
            // until the request reports completion.
            ResourceRequest resourceRequest = Resources.LoadAsync(path); //로딩하기

            while (!resourceRequest.isDone) { yield return null; }

            // The asset is cast to GameObject before instantiation, so the prefab at path must be
            // a GameObject.
            GameObject tempGameObject = Instantiate(resourceRequest.asset as GameObject);

            // Names the instance after stateUI, which is the same string the activation methods
            // later pass to IsCreateObjectUI and ActivateObjectUI; every popup type is named
            // Popup.
            tempGameObject.transform.name = stateUI.ToString();
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the new parent.
            tempGameObject.transform.SetParent(this.transform, false);

            // Hands the instance to the pool slot matching type; TypeUI.UI goes to the general
            // storage that is looked up by name.
            if (type.Equals(TypeUI.UI))                                         { m_objectPoolUI.SetGameObjectUI = tempGameObject; }
            else if (type.Equals(TypeUI.FailPopup))                             { m_objectPoolUI.SetFailPopupWindow = tempGameObject; }
            else if (type.Equals(TypeUI.SuccessPopup))                          { m_objectPoolUI.SetSuccessPopupWindow = tempGameObject; }
            else if (type.Equals(TypeUI.QueryPopup))                            { m_objectPoolUI.SetQueryPopupWindow = tempGameObject; }
            else if (type.Equals(TypeUI.BluetoothPopup))                        { m_objectPoolUI.SetBluetoothPopupWindow = tempGameObject;}
            else if (type.Equals(TypeUI.MindwaveMobileConnectionError))         { m_objectPoolUI.SetMindwaveMobileConnectionError = tempGameObject; }
            else if (type.Equals(TypeUI.MindwaveMobileConnectionFailed))        { m_objectPoolUI.SetMindwaveMobileConnectionFailed = tempGameObject; }            
            else if (type.Equals(TypeUI.MindwaveMobileDisConnected))            { m_objectPoolUI.SetMindwaveMobileDisConnected = tempGameObject; }

            // Zero offsets make the rect's edges sit exactly on its anchors, and unit scale undoes
            // any scaling picked up during parenting.
            tempGameObject.GetComponent<RectTransform>().offsetMax = Vector3.zero;
            tempGameObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            tempGameObject.GetComponent<RectTransform>().localScale = Vector3.one;

			// Calls back the activation method that started the load; the object now exists, so
			// that method takes its activation path instead of loading again.
			action();           
		}

        //상태값 갱신 부분
        private void UpdateStatusUI(StateUI ui, bool value)
        {
            // A pop always removes the last entry; the ui argument is only used when pushing.
            if(value) { m_stateUI.Add(ui); }
            else { m_stateUI.RemoveAt(m_stateUI.Count - 1); }

            // The back button is enabled only when there is an earlier screen to return to, so a
            // single remaining screen disables it.
            if(m_stateUI.Count > 1)
            {
                if (OnActiveBackButton != null) { OnActiveBackButton(true); }
            }
            else 
            { 
                if (OnActiveBackButton != null) { OnActiveBackButton(false); }
            }            
        }
        #endregion


        #region UI On/Off and LoadUI
        //뒤로가기 버튼 이벤트
        public void StartBackButton()
        {
            // With one or no entries there is nothing to go back to, so the call does nothing.
            if (m_stateUI.Count > 1) 
            {
                // MainMenu acts as a floor: back navigation never leaves it.
                if (m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MainMenu.ToString())) { return; }
                SoundManager.Instance.ButtonClick(SoundManager.Buttontype.BackClick);
                // Activates the previous screen first, then pops the current one; for example,
                // history [LoginMenu, SignUp] activates LoginMenu and leaves [LoginMenu], which
                // raises OnActiveBackButton(false).
                m_objectPoolUI.ActivateObjectUI(m_stateUI[m_stateUI.Count - 2].ToString());                
                UpdateStatusUI(m_stateUI[m_stateUI.Count - 2], false); 
            }
            else { }
        }

        #region Success or Failure 
        //성공/실패 체크 버튼 이벤트
        public void GameCheckButton(int num)
        {
            // Zero or a negative count ends the chain started by RevertUI.
            if (num <= 0) { return; }            
            // Passing itself as the callback makes each coroutine step back one screen and then
            // restart with one less.
            StartCoroutine(RevertUI(num, GameCheckButton));
        }

        //지정된 숫자만큼 이전UI로 되돌아 가기
        private IEnumerator RevertUI(int num, System.Action<int> action)
        {
            // Waits one frame before each step, so reverting n screens takes n frames.
            yield return null;

            // If there is only one screen or the top is MainMenu, the step pops nothing but still
            // counts down, so the chain always ends.
            if (m_stateUI.Count > 1)
            {
                if (!m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MainMenu.ToString()))
                {
                    m_objectPoolUI.ActivateObjectUI(m_stateUI[m_stateUI.Count - 2].ToString());
                    UpdateStatusUI(m_stateUI[m_stateUI.Count - 2], false);
                }
            }

            // Example: num 2 pops one screen and calls GameCheckButton(1), which pops another a
            // frame later and calls GameCheckButton(0), which returns.
            action(--num);                   
        }
        #endregion

        //로그인 화면 활성화
        public void LoginMenuActivationUI()
        {
            //로그인화면 생성이 되어 있지 않다면 다시 생성하고 생성이 되어 있다면 기존 생성된 UI를 활성화 한다.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.LoginMenu.ToString()))
            {
                // First call starts the load and returns; LoadUI then calls this method again, and
                // the screen is pushed and shown only on that second pass.
                StartCoroutine(LoadUI(StateUI.LoginMenu, m_resourcePathUI.GetLoginMenuPath, TypeUI.UI, LoginMenuActivationUI));
                return;
            }
            
            // The history entry is pushed before the screen is activated.
            UpdateStatusUI(StateUI.LoginMenu, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.LoginMenu.ToString());
        }

        //ID찾기 화면 활성화
        public void FindIDMenuActivationUI()
        {
            // Same load-then-callback pattern as LoginMenuActivationUI, for the FindID screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.FindID.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.FindID, m_resourcePathUI.GetFindIDPath, TypeUI.UI, FindIDMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.FindID, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.FindID.ToString());
        }

        //PW찾기 화면 활성화
        public void FindPWMenuActivationUI()
        {
            // Same load-then-callback pattern, for the FindPW screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.FindPW.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.FindPW, m_resourcePathUI.GetFindPWPath, TypeUI.UI, FindPWMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.FindPW, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.FindPW.ToString());
        }

        //회원가입 화면 활성화
        public void SignUpMenuActivationUI()
        {
            // Same load-then-callback pattern, for the SignUp screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.SignUp.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.SignUp, m_resourcePathUI.GetSignUpMenu, TypeUI.UI, SignUpMenuActivationUI));
                return;
            }


            UpdateStatusUI(StateUI.SignUp, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.SignUp.ToString());
        }

        //메인 메뉴 화면 활성화
        public void MainMenuActivationUI()
        {
            // Pushing MainMenu here is what later makes back navigation, RevertUI and the headset
            // popups stop at the main menu.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.MainMenu.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.MainMenu, m_resourcePathUI.GetMainMenuPath, TypeUI.UI, MainMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.MainMenu, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.MainMenu.ToString());           
        }


        //리소르 로딩화면 활성화
        public void LoadResourceActivationUI()
		{
			// Loads and activates the loading screen but adds nothing to the history, so back
			// navigation never lands on it.
			if (!m_objectPoolUI.IsCreateObjectUI(StateUI.LoadResource.ToString()))
			{
                StartCoroutine(LoadUI(StateUI.LoadResource, m_resourcePathUI.GetLoadingMenu, TypeUI.UI, LoadResourceActivationUI));
				return;
			}
            m_objectPoolUI.ActivateObjectUI(StateUI.LoadResource.ToString());
		}


        //기타 화면 활성화
		public void OtherMenuActivationUI()
		{
            //기타화면 생성이 되어 있지 않다면 다시 생성하고 생성이 되어 있다면 기존 생성된 UI를 활성화 한다.
			if (!m_objectPoolUI.IsCreateObjectUI(StateUI.OtherMenu.ToString()))
			{
                // The OtherMenu screen is also kept out of the history.
                StartCoroutine(LoadUI(StateUI.OtherMenu, m_resourcePathUI.GetOtherMenuPath, TypeUI.UI, OtherMenuActivationUI));
				return;
			}

			// Instead of going through ActivateObjectUI, it is moved to the end of its parent's
			// children so it draws over its siblings, then shown.
			GameObject temp = m_objectPoolUI.GetGameObjectUI(StateUI.OtherMenu.ToString());
			temp.transform.SetAsLastSibling();
			temp.SetActive(true);
		}
		#endregion


		#region PopupWindow
		//실패 팝업창 활성화
		public void StartFailPopupWindow()
        {
            // Popups are named with StateUI.Popup and stored in dedicated pool slots rather than
            // by name, and none of them touch the history.
            if (!m_objectPoolUI.IsFailPopupWindow)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetFailPopupWindow, TypeUI.FailPopup, StartFailPopupWindow));
                return;
            }

            // The pool's getter receives the stored title and message, so SetPopupMessage must be
            // called first for fresh text.
            GameObject temp = m_objectPoolUI.GetFailPopupWindow(m_popupMessage[(int)PopupMessage.Title], m_popupMessage[(int)PopupMessage.Message]);
            temp.SetActive(true);
        }

        //성공 팝업창 활성화
        public void StartSuccessPopupWindow()
        {
            // Same flow as the fail popup, using the success popup slot.
            if (!m_objectPoolUI.IsSuccessPopupWindow)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetSuccessPopupWindow, TypeUI.SuccessPopup, StartSuccessPopupWindow));
                return;                
            }

            GameObject temp = m_objectPoolUI.GetSuccessPopupWindow(m_popupMessage[(int)PopupMessage.Title], m_popupMessage[(int)PopupMessage.Message]);
            temp.SetActive(true);
		}

        //확인 & 취소 팝업창 활성화
        public void StartQueryPopupWindow()
        {
            // Same flow, using the query popup slot.
            if (!m_objectPoolUI.IsQueryPopupWindow)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetQueryPopupWindow, TypeUI.QueryPopup, StartQueryPopupWindow));
                return;
            }

			GameObject temp = m_objectPoolUI.GetQueryPopupWindow(m_popupMessage[(int)PopupMessage.Title], m_popupMessage[(int)PopupMessage.Message]);
			temp.SetActive(true);
		}

        //Mindwave Mobile Poor(mindwave 동글이 재대로 착용하지 않은 상태)
        public void StartMindwaveMobileConnectionError()
        {
            // No connection-error popup is shown while the main menu is on top; the check runs
            // again on the callback after loading.
            if (m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MainMenu.ToString())) { return; }
            
            // The popup is loaded once, then reused by showing the pooled object.
            if (!m_objectPoolUI.IsMindwaveMobileConnectionError)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetMindwaveMobileConnectionError, TypeUI.MindwaveMobileConnectionError, StartMindwaveMobileConnectionError));
                return;
            }

            m_objectPoolUI.GetMindwaveMobileConnectionError.SetActive(true);
        }

        //Mindwave Mobile Pause(mindwave 동글이 액티브 되지 않은(착용 하지 않았거나 맛이 간 상태) 상태)
        public void StartMindwaveMobileConnectionFailed()
        {
            // Same main-menu guard and load-once flow as the connection-error popup.
            if (m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MainMenu.ToString())) { return; }

            if (!m_objectPoolUI.IsMindwaveMobileConnectionFailed)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetMindwaveMobileConnectionFailed, TypeUI.MindwaveMobileConnectionFailed, StartMindwaveMobileConnectionFailed));
                return;
            }

            m_objectPoolUI.GetMindwaveMobileConnectionFailed.SetActive(true);
        }

        //Mindwave Mobile DisConnect(mindwave mobile 동글이와 연결이 끊겼을때)
        public void StartMindwaveMobileDisConnected()
        {
            // Same main-menu guard and load-once flow, for the disconnected popup.
            if (m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MainMenu.ToString())) { return; }

            if (!m_objectPoolUI.IsMindwaveMobileDisConnected)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetMindwaveMobileDisConnected, TypeUI.MindwaveMobileDisConnected, StartMindwaveMobileDisConnected));
                return;
            }
            m_objectPoolUI.GetMindwaveMobileDisConnected.SetActive(true);
        }

        //Bluetooth 팝업창 활성화
        public void StartBluetoothPopupWindow()
        {
            // The Bluetooth popup also stays hidden on the main menu, but unlike the headset
            // popups it shows the stored title and message.
            if (m_stateUI[m_stateUI.Count - 1].ToString().Equals(StateUI.MainMenu.ToString())) { return; }

            if (!m_objectPoolUI.IsBluetoothPopupWindow)
            {
                StartCoroutine(LoadUI(StateUI.Popup, m_resourcePathUI.GetBluetoothPopupWindow, TypeUI.BluetoothPopup, StartBluetoothPopupWindow));
                return;
            }

            GameObject temp = m_objectPoolUI.GetBluetoothPopupWindow(m_popupMessage[(int)PopupMessage.Title], m_popupMessage[(int)PopupMessage.Message]);
            temp.SetActive(true);

        }


		#endregion
		

		#region BildOlympics
		//브레인 두뇌올림픽 화면 활성화
		public void StartBrainOlympics(bool result)
		{
			// Does nothing when result is false; a true result opens the olympics main screen.
			if (result)
			{                
                BrainOlympicsMainScreenActivationUI();
			}
		}

        //브레인 모니터 화면 활성화
        public void StartBrainMonitoring(bool result)
        {
            // Does nothing when result is false; a true result opens the monitoring main screen.
            if (result)
            {
                BrainMonitoringMainScreenActivationUI();
            }
		}

        //리소르 로딩화면 활성화
        public void BrainMonitoringLoadResourceActivationUI()
        {
            // Like LoadResourceActivationUI, this loading screen is not pushed onto the history.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.BrainMonitoringLoadResource.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.BrainMonitoringLoadResource, m_resourcePathUI.GetMonitorinLoadingMenu, TypeUI.UI, BrainMonitoringLoadResourceActivationUI));
                return;
            }
            m_objectPoolUI.ActivateObjectUI(StateUI.BrainMonitoringLoadResource.ToString());
        }


        //(소프트웨어)두뇌 올림픽 메인화면 시작하기
        void BrainOlympicsMainScreenActivationUI()
        {
            // Private, so it is reached only through StartBrainOlympics or as its own LoadUI
            // callback.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.BrainOlympicsMainScreen.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.BrainOlympicsMainScreen, m_resourcePathUI.GetOlympicMenu, TypeUI.UI, BrainOlympicsMainScreenActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.BrainOlympicsMainScreen, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.BrainOlympicsMainScreen.ToString());
		}

        //(소프트웨어)두뇌 모니터링 메인화면 시작하기
        void BrainMonitoringMainScreenActivationUI()
        {
            // Private, so it is reached only through StartBrainMonitoring or as its own LoadUI
            // callback.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.BrainMonitoring.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.BrainMonitoring, m_resourcePathUI.GetMonitoringMenu, TypeUI.UI, BrainMonitoringMainScreenActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.BrainMonitoring, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.BrainMonitoring.ToString());
        }

        //(소프트웨어)두뇌 올림픽 플레이 화면 활성화하기
        public void OlympicPlayMenuActivationUI()
        {
            // Pushing OlympicPlayMenu places it among the screens where ThinkgearStateUI shows
            // headset warnings.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.OlympicPlayMenu.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.OlympicPlayMenu, m_resourcePathUI.GetOlympicPlayMenu, TypeUI.UI, OlympicPlayMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.OlympicPlayMenu, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.OlympicPlayMenu.ToString());
        }


        /// <summary>
        /// 게임진행 플레이 화면 활성화
        /// </summary>
        public void GamePlayMenuActivationUI()
        {
            // GamePlayMenu and the three game-specific screens below follow the same
            // push-and-activate pattern, and all four count as in-session for headset warnings.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.GamePlayMenu.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.GamePlayMenu, m_resourcePathUI.GetGamePlayMenu, TypeUI.UI, GamePlayMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.GamePlayMenu, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.GamePlayMenu.ToString());
        }

        // 총 게임 : Shooting
        public void GamePlayMenuShootingActivationUI()
        {
            // Same load-then-callback pattern, for the shooting game screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.GamePlayMenuShooting.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.GamePlayMenuShooting, m_resourcePathUI.GetGamePlayMenuShooting, TypeUI.UI, GamePlayMenuShootingActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.GamePlayMenuShooting, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.GamePlayMenuShooting.ToString());
        }

        // 짝찾기 게임 : PAIR
        public void GamePlayMenuPAIRActivationUI()
        {
            // Same load-then-callback pattern, for the pair-matching game screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.GamePlayMenuPAIR.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.GamePlayMenuPAIR, m_resourcePathUI.GetGamePlayMenuPAIR, TypeUI.UI, GamePlayMenuPAIRActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.GamePlayMenuPAIR, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.GamePlayMenuPAIR.ToString());
        }

        // 단어 게임 : Word
        public void GamePlayMenuWordActivationUI()
        {
            // Same load-then-callback pattern, for the word game screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.GamePlayMenuWord.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.GamePlayMenuWord, m_resourcePathUI.GetGamePlayMenuWord, TypeUI.UI, GamePlayMenuWordActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.GamePlayMenuWord, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.GamePlayMenuWord.ToString());
        }
        #endregion


        #region Mornitoring
        //실시간 질병의심도 측정 화면
        public void MonitoringMenuActivationUI()
        {
            // The monitoring screen is pushed onto the history, so back navigation can return to
            // it.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.MonitoringAttentionMenu.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.MonitoringAttentionMenu, m_resourcePathUI.GetRealTimeMonitoringMenu, TypeUI.UI, MonitoringMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.MonitoringAttentionMenu, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.MonitoringAttentionMenu.ToString());
        }
        #endregion

        #region Upsource

        //메일 전송 체크 화면
        public void MailCertificationActivationUI(string addressEmail)
        {
            // Nothing is loaded here; without a subscriber the call has no effect.
            if (OnActiveUI != null) { OnActiveUI(addressEmail); }
        }
        #endregion


        #region Training_Mode
        //훈련모드 화면 활성화
        public void TrainingMenuActivationUI()
        {
            // The training screen and its feedback screen are both pushed, and both count as
            // in-session for headset warnings.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.TrainingMenu.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.TrainingMenu, m_resourcePathUI.GetTrainingMenu, TypeUI.UI, TrainingMenuActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.TrainingMenu, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.TrainingMenu.ToString());
        }

        //훈련모드 피드백 화면 활성화
        public void TrainingModeFeedbackActivationUI()
        {
            // Same load-then-callback pattern, for the training feedback screen.
            if (!m_objectPoolUI.IsCreateObjectUI(StateUI.TrainingModeFeedback.ToString()))
            {
                StartCoroutine(LoadUI(StateUI.TrainingModeFeedback, m_resourcePathUI.GetTrainingModeFeedback, TypeUI.UI, TrainingModeFeedbackActivationUI));
                return;
            }

            UpdateStatusUI(StateUI.TrainingModeFeedback, true);
            m_objectPoolUI.ActivateObjectUI(StateUI.TrainingModeFeedback.ToString());
        }
        #endregion
    }
}
