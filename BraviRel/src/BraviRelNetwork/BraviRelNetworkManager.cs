/*
 * Keeps one instance alive across scene loads and handles the title screen's account actions:
 * automatic and manual sign-in, finding an ID or password, checking whether an ID is free, and
 * email authentication. Most actions check the input or the network, build a colon-separated
 * payload, and pass it to a BraviRelDBManager method along with a private callback. The callbacks
 * hide the loading UI and report the result through static events, mostly OnSetTitlePopup, instead
 * of returning values. Private fields carry the ID, password, mail and auto-sign-in flag from each
 * request to its callback, so a second request made before the first callback arrives overwrites
 * them.
 */
using System.Text;
using UnityEngine;

using BraviRel;
using CyreNex;
using BraviRel_Title;
using ZenroRix;

namespace BraviRelNetwork
{
    public class BraviRelNetworkManager : MonoBehaviour
    {        
		/// <summary>
		/// The listener receives an Action to run, for example the login menu activation passed
		/// from AutoLogin.
		/// </summary>
		public delegate void UiEventHandler(System.Action action);
		public static event UiEventHandler OnStartUiAnimation;

        public delegate void LoadingUIEventHandler(bool active);
        public static event LoadingUIEventHandler OnSetLoadingUI;

        public delegate void TitlePopupUIEventHandler(TitlePopupManager.TitlePopupUI titlePopupUI, string message);
        public static event TitlePopupUIEventHandler OnSetTitlePopup;
        
        public delegate void MailEventHandler(string data);
        public static event MailEventHandler OnStart;
        /// <summary>
        /// OnStart and OnError share one delegate type and are raised only by CheckMailRequest.
        /// </summary>
        public static event MailEventHandler OnError;

        private static BraviRelNetworkManager _instance;
        /// <summary>
        /// Returns the cached instance. If none is cached, it looks for one in the scene, and only
        /// if that also fails does it create a new GameObject with this component. The `!_instance`
        /// test uses Unity's object check, so a destroyed instance is also looked up again.
        /// </summary>
        public static BraviRelNetworkManager Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = (BraviRelNetworkManager)FindObjectOfType(typeof(BraviRelNetworkManager));
                    if (!_instance)
                    {
                        GameObject obj = new GameObject();
                        obj.name = "BraviRelNetworkManager";

                        _instance = (BraviRelNetworkManager)obj.AddComponent(typeof(BraviRelNetworkManager));
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Set by SignIn, read by SignInRequest to decide whether to save the credentials, and
        /// cleared after any failed login.
        /// </summary>
        private bool m_autoSignIn = false;

        private readonly string strColon = ":";
        private readonly string strAtSign = "@";
        /// <summary>
        /// Holds the ID between CheckId and CheckIdRequest; cleared when the server rejects it.
        /// </summary>
        private string m_tempID = string.Empty;
        /// <summary>
        /// Written only by a successful CheckMail and sent by StartCheckMail, so CheckMail must
        /// succeed first.
        /// </summary>
        private string m_tempMAIL = string.Empty;

        private string m_signInTempID = string.Empty;
        /// <summary>
        /// Kept from SignIn until SignInRequest, which stores the ID and, if asked, saves both for
        /// automatic login.
        /// </summary>
        private string m_signInTempPW = string.Empty;

        /// <summary>
        /// One buffer shared by FindID, FindPW and SignIn; each clears it before building its
        /// payload.
        /// </summary>
        private StringBuilder m_contentsData = new StringBuilder();

        private void Awake()
        {
            // Keeps the manager and its event subscriptions alive when scenes change.
            DontDestroyOnLoad(gameObject);
        }

        #region [Login Server]

        #region [AddEventHandler]
        void OnEnable()
        {
            DataManagementManager.OnAutoLogin += AutoLogin;
        }
        #endregion

        #region [RemoveEventHandler]
        void OnDisable()
        {
            DataManagementManager.OnAutoLogin -= AutoLogin;
        }
        #endregion

        /// <summary>
        /// id and pw must not be null, since Equals is called on them. If either one is empty, no
        /// request is sent and the login menu is shown instead. Otherwise the payload has the same
        /// shape as in SignIn: id "a" and pw "b" give "a:b:&lt;device id&gt;:1". The loading UI is
        /// not turned on here, but AutoLoginRequest turns it off.
        /// </summary>
        void AutoLogin(string id, string pw)
        {
            if (id.Equals(string.Empty) || pw.Equals(string.Empty))
            {
                if (OnStartUiAnimation != null)
                {
                    OnStartUiAnimation(BraviRelUIManager.Instance.LoginMenuActivationUI);
                }
                return;
            }

            if (CheckInternet())
            {
                BraviRelDBManager.Instance.ConnectDB_Login(Mflag_DB.mFlag.Login,
                                                          $"{id}:{pw}:{SystemInfo.deviceUniqueIdentifier}:{1}",
                                                          AutoLoginRequest);
            }
            else
            {
                // 인터넷이 끊겼습니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.InternetError, string.Empty);
                }
            }
        }

        /// <summary>
        /// On success only the user name is stored, not the user ID as SignInRequest does; on
        /// failure the auto-sign-in flag is cleared.
        /// </summary>
        void AutoLoginRequest(bool req, string name)
        {
            // 로딩 비활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(false);
            }
            
            if (req)
            {
                //로그인에 성공하였습니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignIn_Success, name);
                }
                DataManagementManager.Instance.SetUserName = name;
            }
            else
            {
                //로그인에 실패하였습니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignIn_Failure, string.Empty);
                }
                m_autoSignIn = false;
            }
        }

        /// <summary>
        /// Builds "name:localPart@domain"; for example "N", "a" and "b" give "N:a@b". The loading
        /// UI is shown first and is hidden again at once if the network check fails.
        /// </summary>
        public void SEARCH_FindID(string name, string localPart, string domain)
        {
            // 로딩 활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(true);
            }

            if (CheckInternet())
            {
                m_contentsData.Clear();
                m_contentsData.Append(name);
                m_contentsData.Append(strColon);
                m_contentsData.Append(localPart);
                m_contentsData.Append(strAtSign);
                m_contentsData.Append(domain);

                BraviRelDBManager.Instance.ConnectDB_FindID(Mflag_DB.mFlag.FindID, 
                                                           m_contentsData.ToString(), 
                                                           FindIDRequest);
            }
            else
            {
                //인터넷이 끊겼습니다.
                if (OnSetLoadingUI != null)
                {
                    OnSetLoadingUI(false);
                }
                if(OnSetTitlePopup != null)
                {
                    // Here the popup receives the name as its message, while AutoLogin passes an
                    // empty string for the same error.
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.InternetError, name);
                }
            }
        }

        /// <summary>
        /// On success the ID returned by the server becomes the popup message; on failure the
        /// message is empty.
        /// </summary>
        void FindIDRequest(bool req, string userID)
        {
            // 로딩 비활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(false);
            }

            if (req)
            {
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.FindID_Success, userID);
                }
            }
            else
            {
                // 가입되지 않은 이름과 메일주소입니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.FindID_Failure, string.Empty);
                }
            }
        }
        

        /// <summary>
        /// Same flow as SEARCH_FindID, but the payload starts with the ID: "id:localPart@domain".
        /// </summary>
        public void SEARCH_FindPW(string id, string localPart, string domain)
        {
            // 로딩 활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(true);
            }

            if (CheckInternet())
            {
                m_contentsData.Clear();
                m_contentsData.Append(id);
                m_contentsData.Append(strColon);
                m_contentsData.Append(localPart);
                m_contentsData.Append(strAtSign);
                m_contentsData.Append(domain);

                BraviRelDBManager.Instance.ConnectDB_FindPW(Mflag_DB.mFlag.FindPW, 
                                                           m_contentsData.ToString(), 
                                                           FindPWRequest);
            }
            else
            {
                //인터넷이 끊겼습니다.
                if (OnSetLoadingUI != null)
                {
                    OnSetLoadingUI(false);
                }
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.InternetError, id);
                }
            }
        }

        /// <summary>
        /// This callback gets only a result flag, so both popups carry an empty message.
        /// </summary>
        void FindPWRequest(bool req)
        {
            // 로딩 비활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(false);
            }

            if (req)
            {
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.FindPW_Success, string.Empty);
                }
            }
            else
            {
                // 가입되지 않은 이름, ID과 메일주소입니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.FindPW_Failure, string.Empty);
                }
            }
        }
        

        /// <summary>
        /// Both strings must be non-empty; a null one throws on Length. Unlike the other server
        /// requests, no CheckInternet call comes before this one. The payload is
        /// "id:pw:deviceId:1", the same shape AutoLogin builds.
        /// </summary>
        public void SignIn(string id, string pw, bool autoSignIn)
        {
            // 로딩 활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(true);
            }

            if (id.Length > 0 && pw.Length > 0)
            {
                m_contentsData.Clear();
                m_contentsData.Append(id);
                m_contentsData.Append(strColon);
                m_contentsData.Append(pw);
                m_contentsData.Append(strColon);
                m_contentsData.Append(SystemInfo.deviceUniqueIdentifier);
                m_contentsData.Append(strColon);
                m_contentsData.Append(1.ToString());

                // Stored before the request because SignInRequest needs them and receives only the
                // result and the name.
                m_autoSignIn = autoSignIn;
                m_signInTempID = id;
                m_signInTempPW = pw;

                BraviRelDBManager.Instance.ConnectDB_Login(Mflag_DB.mFlag.Login, 
                                                          m_contentsData.ToString(), 
                                                          SignInRequest);
            }
            else
            {
                //입력오류
                if (OnSetLoadingUI != null)
                {
                    OnSetLoadingUI(false);
                }
                if(OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignIn_InputError, string.Empty);
                }
            }
        }

        /// <summary>
        /// On success the stored ID and returned name go to DataManagementManager, and the
        /// credentials are saved for automatic login only if that was asked for in SignIn.
        /// </summary>
        void SignInRequest(bool req, string name)
        {
            // 로딩 비활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(false);
            }

            if (req)
            {
                //로그인에 성공하였습니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignIn_Success, name);
                }
                DataManagementManager.Instance.SetUserID = m_signInTempID;
                DataManagementManager.Instance.SetUserName = name;

                if (m_autoSignIn)
                {
                    DataManagementManager.Instance.SaveAutoLogin(m_signInTempID, m_signInTempPW);
                }
            }
            else
            {
                //로그인에 실패하였습니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignIn_Failure, string.Empty);
                }
                m_autoSignIn = false;
            }
        }
        #endregion

        #region [SignUp Server]
        /// <summary>
        /// Accepts lengths 6 to 12 inclusive: "abcde" (5) shows CheckIdError without contacting the
        /// server, while "abcdef" (6) sends the request. The loading UI is shown only for a valid
        /// length.
        /// </summary>
        public void CheckId(string id)
        {
            if(id.Length >= 6 && id.Length <= 12)
            {
                // 로딩 활성화
                if (OnSetLoadingUI != null)
                {
                    OnSetLoadingUI(true);
                }

                m_tempID = id;
                BraviRelDBManager.Instance.ConnectDB_CheckID(Mflag_DB.mFlag.CheckID, id, CheckIdRequest);
            }
            else
            {
                // ID를 검사는 6~12 자리까지 입력하여 주십시오.
                if(OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.CheckIdError, string.Empty);
                }
            }
        }

        void CheckIdRequest(bool req, string request)
        {
            // 로딩 비활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(false);
            }

            if (req)
            {
                // ID를 사용할 수 있습니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.CheckIdSuccess, string.Empty);
                }
                // 임시 아이디 닉네임 수정 완료
                DataManagementManager.Instance.SetSignUpID = m_tempID;
            }
            else
            {
                // 이미 사용중인 ID입니다.
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.CheckIdFailure, string.Empty);
                }
                // Cleared so a rejected ID cannot be stored later.
                m_tempID = string.Empty;
            }
        }

        /// <summary>
        /// Only checks the input and composes the address; no server call is made. For example "a"
        /// and "b" give "a@b", which is also used as the popup message.
        /// </summary>
        public void CheckMail(string id, string domain)
        {
            if (id.Length > 0 && domain.Length > 0)
            {
                m_tempMAIL = $"{id}@{domain}";

                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.CheckMailSuccess, m_tempMAIL);
                }
            }
            else
            {
                if (OnSetTitlePopup != null)
                {
                    OnSetTitlePopup(TitlePopupManager.TitlePopupUI.CheckMailError, string.Empty);
                }
            }
        }

        public void StartCheckMail()
        {
            // 로딩 활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(true);
            }
            // Reuses ConnectDB_CheckID with the EmailAuthentication flag and skips the internet
            // check.
            BraviRelDBManager.Instance.ConnectDB_CheckID(Mflag_DB.mFlag.EmailAuthentication, m_tempMAIL, CheckMailRequest);
        }

        /// <summary>
        /// On success the server's reply string goes to OnStart; on failure OnError gets an empty
        /// string.
        /// </summary>
        void CheckMailRequest(bool req, string request)
        {
            // 로딩 비활성화
            if (OnSetLoadingUI != null)
            {
                OnSetLoadingUI(false);
            }

            if (req)
            {
                if (OnStart != null)
                {
                    OnStart(request);
                }
            }
            else
            {
                if (OnError != null)
                {
                    OnError(string.Empty);
                }
            }
        }
        #endregion

        #region [FindID Group]
        public void StartFindGroupMenu()
        {
            if (OnSetTitlePopup != null)
            {
                OnSetTitlePopup(TitlePopupManager.TitlePopupUI.FindGroupMenu, string.Empty);
            }
        }

        public void EndFindGroupMenu()
        {

        }
        #endregion

        #region [SignInMenu Network State Server]
        /// <summary>
        /// Shows the popup for a failed server connection when called from outside this class.
        /// </summary>
        public void SignInError()
        {
            // 서버에 접속하지 못하였습니다.
            if (OnSetTitlePopup != null)
            {
                OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignInError, string.Empty);
            }
        }

        public void SignInOkSuccess()
        {
            //서버에 접속되었습니다.
            if (OnSetTitlePopup != null)
            {
                OnSetTitlePopup(TitlePopupManager.TitlePopupUI.SignInSuccess, string.Empty);
            }
        }
        #endregion

        #region [Internet Check]
        /// <summary>
        /// Maps the network name to a result: "MOBILE" and "WIFE" count as connected, "NONE" does
        /// not, and any other name also leaves the result false.
        /// </summary>
        public bool CheckInternet()
        {
            bool result = false;
            switch (ZenroRixManager.Instance.GetNetworkManager.GetCommand.GetNetworkName())
            {
                case "MOBILE":
                    result = true;
                    break;
                case "WIFE":
                    result = true;
                    break;
                case "NONE":
                    result = false;
                    break;
            }
            return result;
        }
        #endregion
    }
}
