/*
 * Drives the title screen's sign-in, sign-up, find-ID, find-password and group-search flows.
 * OnEnable hooks the private handlers to each title button's static OnClick event and to
 * BraviRelNetworkManager.OnError, and OnDisable unhooks the same set. The handlers hold no UI
 * references. They pull field and toggle values through the static input and toggle events that UI
 * components subscribe to, then pass those values to the network, DB or UI managers. Menu changes
 * go through OnStartUiAnimation, whose callback raises OnSetLoginMenuUI. Sign-up is checked
 * locally, then its record is uploaded and the reply is handled in SignUpRequest.
 */
using UnityEngine;
using BraviRel_Title;
using BraviRelNetwork;
using CyreNex;

namespace BraviRel
{
    /// <summary>
    ///  타이틀 화면의 버튼, 입력 관리
    /// </summary>
    public class BraviRelButtonManager : MonoBehaviour
    {
        private static BraviRelButtonManager _instance;

        public enum ButtonType_Title
        {
            SIGNIN_MENU,
            SIGNUP_MENU,
            BACK,
            SIGNIN_OK,
            SIGNUP_OK,
            FINDID_MENU,
            FINDPW_MENU,
            FINDID_OK,
            FINDPW_OK,
            CHECK_ID,
            CHECK_MAIL,
            FINDGROUP_MENU,
            FINDGROUP_SEARCH,
            FINDGROUP_OK
        }

        public enum ButtonTypeActive_Title
        {
            FINDID_OK,
            FINDPW_OK
        }

        public enum InputType
        {
            ID,
            PW,
            PW_Confirm,
            Mail_LocalPart,
            Mail_Domain,
            Name,
            Age,
            Gender,
            TermsUse,
            TermsService,
            Autologin,
            GroupList,
            Group
        }

        // 입력창의 값 가져오기
        public delegate string InputEventHandler();
        /// <summary>
        /// Each event returns the text of one field. If several handlers are attached, C# returns
        /// only the last handler's value, and GetInput turns a missing handler into an empty
        /// string.
        /// </summary>
        public static event InputEventHandler OnInputID;
        public static event InputEventHandler OnInputPW;
        public static event InputEventHandler OnInputPW_Confirm;
        public static event InputEventHandler OnInputMail_LocalPart;
        public static event InputEventHandler OnInputMail_Domain;
        public static event InputEventHandler OnInputName;
        public static event InputEventHandler OnInputAge;
        public static event InputEventHandler OnGroupName;
        public static event InputEventHandler OnTextGroup;

        // 토글의 값 가져오기
        public delegate bool ToggleEventHandler();
        public static event ToggleEventHandler OnToggleTermsUse;
        public static event ToggleEventHandler OnToggleTermsService;
        public static event ToggleEventHandler OnToggleGender;
        public static event ToggleEventHandler OnToggleAutologin;

        public delegate void TextEventHandler(string text);
        public static event TextEventHandler OnGroupText;

        public delegate void UiEventHandler(System.Action action);
        /// <summary>
        /// The menu switch is passed in as an action, so the switch happens only when a subscriber
        /// invokes that action.
        /// </summary>
        public static event UiEventHandler OnStartUiAnimation;

        public delegate void LoginMenuUIEventHandler(LoginMenu.LoginMenuUI loginMenuUI);
        public static event LoginMenuUIEventHandler OnSetLoginMenuUI;

        public delegate void TitlePopupUIEventHandler(TitlePopupManager.TitlePopupUI titlePopupUI, string message);
        public static event TitlePopupUIEventHandler OnSetTitlePopup;

        public delegate void TitlePopupButtonEventHandler(TitlePopupManager.TitlePopupUI titlePopupUI);
        public static event TitlePopupButtonEventHandler OnTitlePopupButtonClick;

        /// <summary>
        /// Title of every failure popup that SignUpOk shows; only the reason text changes per
        /// failed check.
        /// </summary>
        private readonly string m_failTitle = "회원가입 실패";

        public static BraviRelButtonManager Instance
        {
            get
            {
                // Unity's overloaded bool check also treats a destroyed instance as missing, so it
                // is looked up again or recreated instead of being returned.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(BraviRelButtonManager)) as BraviRelButtonManager;

                    if (!_instance)
                    {
                        // No component exists in the scene, so a new object carrying one is
                        // created; it is not passed to DontDestroyOnLoad here.
                        GameObject obj = new GameObject();
                        obj.name = "BraviRelButtonManager";
                        _instance = obj.AddComponent(typeof(BraviRelButtonManager)) as BraviRelButtonManager;
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        ///  ID 찾기 입력 완료 여부
        /// </summary>
        public bool GetInputFindID
        {
            get
            {
                // Calls each input handler afresh and is true only when name, mail local part and
                // domain are all non-empty; for example, "user" with an empty domain gives false.
                return GetInput(OnInputName).Length > 0 && GetInput(OnInputMail_LocalPart).Length > 0 && GetInput(OnInputMail_Domain).Length > 0;
            }
        }

        /// <summary>
        ///  PW 찾기 입력 완료 여부
        /// </summary>
        public bool GetInputFindPW
        {
            get
            {
                // Same check as GetInputFindID, but with the ID field in place of the name.
                return GetInput(OnInputID).Length > 0 && GetInput(OnInputMail_LocalPart).Length > 0 && GetInput(OnInputMail_Domain).Length > 0;
            }
        }

        /// <summary>
        /// Handlers on static events stay attached even after this object is gone, so every
        /// subscription here has a matching removal in OnDisable.
        /// </summary>
        private void OnEnable()
        {
            SignInMenuButton.OnClick += SignInMenu;
            SignUpMenuButton.OnClick += SignUpMenu;
            BackButton.OnClick += Back;
            SignInOkButton.OnClick += SignInOk;
            SignUpOkButton.OnClick += SignUpOk;
            FindIdMenuButton.OnClick += FindIDMenu;
            FindPwMenuButton.OnClick += FindPWMenu;
            FindIdOkButton.OnClick += FindIDOk;
            FindPwOkButton.OnClick += FindPWOk;
            CheckIdButton.OnClick += CheckID;
            CheckMailButton.OnClick += CheckMail;
            FindGroupMenuButton.OnClick += FindGroupMenu;
            FindGroupSearchButton.OnClick += FindGroupSearch;
            FindGroupOkButton.OnClick += FindGroupOk;
            BraviRelNetworkManager.OnError += CheckMailFailure;
        }

        /// <summary>
        /// Must remove exactly the handlers OnEnable added; a missed one would keep calling this
        /// component after it is disabled.
        /// </summary>
        private void OnDisable()
        {
            SignInMenuButton.OnClick -= SignInMenu;
            SignUpMenuButton.OnClick -= SignUpMenu;
            BackButton.OnClick -= Back;
            SignInOkButton.OnClick -= SignInOk;
            SignUpOkButton.OnClick -= SignUpOk;
            FindIdMenuButton.OnClick -= FindIDMenu;
            FindPwMenuButton.OnClick -= FindPWMenu;
            FindIdOkButton.OnClick -= FindIDOk;
            FindPwOkButton.OnClick -= FindPWOk;
            CheckIdButton.OnClick -= CheckID;
            CheckMailButton.OnClick -= CheckMail;
            FindGroupMenuButton.OnClick -= FindGroupMenu;
            FindGroupSearchButton.OnClick -= FindGroupSearch;
            FindGroupOkButton.OnClick -= FindGroupOk;
            BraviRelNetworkManager.OnError -= CheckMailFailure;
        }

        // 등록된 입력창이 없으면 빈 문자열
        private string GetInput(InputEventHandler input)
        {
            return input != null ? input() : string.Empty;
        }

        private bool GetToggle(ToggleEventHandler toggle)
        {
            // False when no toggle is registered, so an absent terms toggle blocks sign-up and an
            // absent gender toggle sends 0.
            return toggle != null && toggle();
        }

        // 커버 애니메이션 중 로그인 화면 전환
        private void SetLoginMenu(LoginMenu.LoginMenuUI loginMenuUI)
        {
            // Without an animation subscriber the menu does not change at all, because the switch
            // exists only inside the callback.
            if (OnStartUiAnimation != null)
            {
                OnStartUiAnimation(() => { if (OnSetLoginMenuUI != null) { OnSetLoginMenuUI(loginMenuUI); } });
            }
        }

        private void SignInMenu()
        {
            SetLoginMenu(LoginMenu.LoginMenuUI.signin);
        }

        private void SignUpMenu()
        {
            SetLoginMenu(LoginMenu.LoginMenuUI.signup);
        }

        private void FindIDMenu()
        {
            SetLoginMenu(LoginMenu.LoginMenuUI.findid);
        }

        private void FindPWMenu()
        {
            SetLoginMenu(LoginMenu.LoginMenuUI.findpw);
        }

        private void Back()
        {
            SetLoginMenu(LoginMenu.LoginMenuUI.main);
        }

        private void SignInOk()
        {
            // No local check is made: empty fields go to the server as empty strings, and the
            // autologin flag is false if no toggle is registered.
            BraviRelNetworkManager.Instance.SignIn(GetInput(OnInputID), GetInput(OnInputPW), GetToggle(OnToggleAutologin));
        }

        private void FindIDOk()
        {
            // Sends the fields as typed, empty ones included.
            BraviRelNetworkManager.Instance.SEARCH_FindID(GetInput(OnInputName), GetInput(OnInputMail_LocalPart), GetInput(OnInputMail_Domain));
        }

        private void FindPWOk()
        {
            BraviRelNetworkManager.Instance.SEARCH_FindPW(GetInput(OnInputID), GetInput(OnInputMail_LocalPart), GetInput(OnInputMail_Domain));
        }

        private void CheckID()
        {
            // SignUpOk accepts the ID only when it equals DataManagementManager.GetSignUpID, not
            // merely when this check has been pressed.
            BraviRelNetworkManager.Instance.CheckId(GetInput(OnInputID));
        }

        private void CheckMail()
        {
            BraviRelNetworkManager.Instance.CheckMail(GetInput(OnInputMail_LocalPart), GetInput(OnInputMail_Domain));
        }

        // 인증 메일을 보내지 못한 경우
        private void CheckMailFailure(string data)
        {
            // Subscribed to BraviRelNetworkManager.OnError, so any error text that event carries
            // is shown in the CheckMailFailure popup.
            if (OnSetTitlePopup != null)
            {
                OnSetTitlePopup(TitlePopupManager.TitlePopupUI.CheckMailFailure, data);
            }
        }

        private void FindGroupMenu()
        {
            BraviRelNetworkManager.Instance.StartFindGroupMenu();
        }

        private void FindGroupSearch()
        {
            // Requires a GroupManager in the loaded scenes; otherwise FindObjectOfType returns
            // null and the call throws.
            FindObjectOfType<GroupManager>().ClickGroupEvent();
        }

        // 선택한 그룹 이름을 입력하고 그룹 찾기 팝업 닫기
        private void FindGroupOk()
        {
            // The chosen group name is copied only when both the reader and the writer are
            // subscribed; the popup below is closed either way.
            if (OnGroupName != null && OnGroupText != null)
            {
                OnGroupText(OnGroupName());
            }

            if (OnTitlePopupButtonClick != null)
            {
                OnTitlePopupButtonClick(TitlePopupManager.TitlePopupUI.FindGroupMenu);
            }
        }

        /// <summary>
        ///  회원가입 : 입력 확인 후 서버에 등록
        /// </summary>
        private void SignUpOk()
        {
            // Field values are read once here, so the checks and the uploaded record see the same
            // text; only the confirmation field and the toggles are read later.
            string id = GetInput(OnInputID);
            string pw = GetInput(OnInputPW);
            string name = GetInput(OnInputName);
            string age = GetInput(OnInputAge);
            string localPart = GetInput(OnInputMail_LocalPart);
            string domain = GetInput(OnInputMail_Domain);
            string group = GetInput(OnTextGroup);

            // Checks run in order and only the first failure becomes the reason. For example, with
            // all fields filled, password "a1" and confirmation "a2", the mismatch is reported
            // even if the terms are unchecked.
            string reason = string.Empty;
            if (id.Length <= 0 || pw.Length <= 0 || name.Length <= 0 || age.Length <= 0 || localPart.Length <= 0 || domain.Length <= 0 || group.Length <= 0)
                reason = "모든 항목을 입력해주세요.";
            else if (!pw.Equals(GetInput(OnInputPW_Confirm)))
                reason = "비밀번호가 일치하지 않습니다.";
            else if (!GetToggle(OnToggleTermsUse) || !GetToggle(OnToggleTermsService))
                reason = "약관에 모두 동의해주세요.";
            else if (!id.Equals(DataManagementManager.Instance.GetSignUpID))
                reason = "아이디 중복확인을 해주세요.";
            else if (!DataManagementManager.Instance.GetResultDuplicationMail)
                reason = "이메일 인증을 해주세요.";

            // Any reason shows the failure popup and returns here, so nothing is uploaded.
            if (reason.Length > 0)
            {
                BraviRelUIManager.Instance.SetPopupMessage(m_failTitle, reason);
                BraviRelUIManager.Instance.StartFailPopupWindow();
                return;
            }

            BraviRelDBManager.Instance.ConnectDB_UploadSignupData(Mflag_DB.mFlag.UploadSignupData,
                                                                 $"{id}:{pw}:{name}:{age}:{(GetToggle(OnToggleGender) ? 1 : 0)}:{localPart}@{domain}:{group}",
                                                                 SignUpRequest);
        }

        private void SignUpRequest(bool req)
        {
            // req is true only when the server's reply starts with "true", as decided in
            // BraviRelDBManager.RequestDB.
            if (req)
            {
                BraviRelNetworkManager.Instance.SignInOkSuccess();
            }
            else
            {
                BraviRelNetworkManager.Instance.SignInError();
            }
        }
    }
}
