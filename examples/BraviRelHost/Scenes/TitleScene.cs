/*
 * Builds the title scene. Six manager objects are made, then a canvas with the UI manager and an
 * animated cover, then a TitlePopupManager whose fields each receive one popup Animator. Every
 * popup is made inactive with a text and a closing TitlePopupButton that carries a TitlePopupUI
 * value. The mail-check and group-search popups get extra parts wired in their own helpers.
 * m_signInStart is the only field that gets a bare hidden object. ActivateRoots runs only after
 * all this wiring.
 */
using BraviRel;
using BraviRel_Title;
using BraviRelNetwork;
using UnityEngine;
using UnityEngine.UI;
using UI = BraviRel_Title.TitlePopupManager.TitlePopupUI;

namespace BraviRelHost
{
    /// <summary>
    /// 0.Title: the managers, the cover and every title popup; the login menu comes from its prefab.
    /// </summary>
    public static class TitleScene
    {
        public static void Build()
        {
            // Each manager object is its own scene root, and the canvas below is a root too,
            // rather than all sharing one parent.
            SceneKit.Add<MobileSettings>(SceneKit.Root("MobileSettings"));
            SceneKit.Add<DataSetManager>(SceneKit.Root("DataSetManager"));
            SceneKit.Add<DataManagementManager>(SceneKit.Root("DataManagementManager"));
            SceneKit.Add<BraviRelNetworkManager>(SceneKit.Root("BraviRelNetworkManager"));
            SceneKit.Add<BraviRelButtonManager>(SceneKit.Root("BraviRelButtonManager"));
            SceneKit.Add<FirstLoad>(SceneKit.Root("FirstLoad"));

            GameObject canvas = SceneKit.Root("Canvas");
            SceneKit.Add<BraviRelUIManager>(SceneKit.Obj("BraviRelUIManager", canvas));
            GameObject cover = SceneKit.Image("TitleCover", canvas).gameObject;
            // The Animator and TitleCover share the cover image's object.
            SceneKit.Add<Animator>(cover);
            SceneKit.Add<TitleCover>(cover);

            GameObject popups = SceneKit.Obj("TitlePopupManager", canvas);
            // The TitlePopupUI value given to each popup is what its own button sends. Popups
            // passed an empty string keep an empty Contents text.
            SceneKit.Add<TitlePopupManager>(popups,
                "m_findIDSuccess", Popup(popups, "FindID_Success", UI.FindID_Success, ""),
                "m_findIDFailure", Popup(popups, "FindID_Failure", UI.FindID_Failure, "가입되지 않은 이름과 메일주소입니다."),
                "m_findPWSuccess", Popup(popups, "FindPW_Success", UI.FindPW_Success, "메일로 비밀번호를 보냈습니다."),
                "m_findPWFailure", Popup(popups, "FindPW_Failure", UI.FindPW_Failure, "가입되지 않은 ID와 메일주소입니다."),
                "m_signInInputError", Popup(popups, "SignIn_InputError", UI.SignIn_InputError, "ID와 비밀번호를 입력해주세요."),
                "m_signInFailure", Popup(popups, "SignIn_Failure", UI.SignIn_Failure, "로그인에 실패하였습니다."),
                "m_signInSuccess", Popup(popups, "SignIn_Success", UI.SignIn_Success, ""),
                "m_checkIdSuccess", Popup(popups, "CheckIdSuccess", UI.CheckIdSuccess, "ID를 사용할 수 있습니다."),
                "m_checkIdFailure", Popup(popups, "CheckIdFailure", UI.CheckIdFailure, "이미 사용중인 ID입니다."),
                "m_checkIdError", Popup(popups, "CheckIdError", UI.CheckIdError, "ID는 6~12 자리까지 입력하여 주십시오."),
                "m_checkMailSuccess", CheckMailPopup(popups),
                "m_checkMailFailure", Popup(popups, "CheckMailFailure", UI.CheckMailFailure, "인증 메일을 보내지 못하였습니다."),
                "m_checkMailError", Popup(popups, "CheckMailError", UI.CheckMailError, "메일 주소를 입력해주세요."),
                "m_findGroupMenu", GroupPopup(popups),
                "m_signInError", Popup(popups, "SignInError", UI.SignInError, "서버에 접속하지 못하였습니다."),
                "m_signInOkSuccess", Popup(popups, "SignInSuccess", UI.SignInSuccess, "회원가입이 완료되었습니다."),
                "m_set", Popup(popups, "Set", UI.Set, ""),
                "m_internetError", Popup(popups, "InternetError", UI.InternetError, "인터넷이 끊겼습니다."),
                "m_signInStart", Hidden(SceneKit.Text("SignInStart", popups, "로그인 중...")));
            SceneKit.ActivateRoots();
        }

        /// <summary>
        /// An inactive popup with its Animator, its "Contents" text and a button that closes it.
        /// </summary>
        private static Animator Popup(GameObject parent, string name, UI close, string contents, string button = "OK")
        {
            // Made inactive, so each popup starts closed. The Contents text is its first child,
            // which CheckMailPopup relies on.
            GameObject popup = SceneKit.Obj(name, parent, false);
            SceneKit.Text("Contents", popup, contents);
            // button names the button object: "OK" unless the caller passes another name. The
            // button's TitlePopupButton holds the close value in m_titlePopup.
            SceneKit.Add<TitlePopupButton>(SceneKit.Button(button, popup).gameObject, "m_titlePopup", close);
            // The Animator goes on last and is what callers get back.
            return SceneKit.Add<Animator>(popup);
        }

        /// <summary>
        /// Send → the code from the mail → Confirm → Done (locks the mail check); Cancel closes it unverified.
        /// </summary>
        private static Animator CheckMailPopup(GameObject parent)
        {
            // Here the default button becomes Cancel and sends CheckMailSuccessEnd, while Done
            // below sends CheckMailSuccess, so the two buttons send different values.
            Animator animator = Popup(parent, "CheckMailSuccess", UI.CheckMailSuccessEnd, "", "Cancel");
            GameObject popup = animator.gameObject;
            // Verify starts hidden and holds Confirm, the Code input and the Error text; Send and
            // Done sit directly on the popup.
            GameObject verify = SceneKit.Obj("Verify", popup, false);
            Button send = SceneKit.Button("Send", popup);
            Button confirm = SceneKit.Button("Confirm", verify);
            Button done = SceneKit.Button("Done", popup);
            SceneKit.Add<TitlePopupButton>(done.gameObject, "m_titlePopup", UI.CheckMailSuccess);
            // Arguments are evaluated left to right, and GetComponentInChildren(true) searches the
            // popup, then its children in order. So m_text gets the Contents text that Popup made
            // first, not the Error text made later in this list.
            CheckMailSuccessUI checkMail = SceneKit.Add<CheckMailSuccessUI>(popup,
                "m_text", popup.GetComponentInChildren<Text>(true), "m_inputField", SceneKit.Input("Code", verify),
                "m_01", send.gameObject, "m_02", verify, "m_02_error", SceneKit.Text("Error", verify, "인증번호가 일치하지 않습니다.").gameObject,
                "m_03", done.gameObject);
            // Send and Confirm call CheckMailSuccessUI's step methods directly, while Done closes
            // through TitlePopupButton.
            SceneKit.OnClick(send, checkMail.m_01_ButtonClick);
            SceneKit.OnClick(confirm, checkMail.m_02_ButtonClick);
            return animator;
        }

        /// <summary>
        /// Search field, Search/OK title buttons, the error image and the list of group toggles.
        /// </summary>
        private static Animator GroupPopup(GameObject parent)
        {
            // The shared Popup helper supplies the Close button and a fixed heading text.
            Animator animator = Popup(parent, "FindGroupMenu", UI.FindGroupMenu, "그룹 찾기", "Close");
            GameObject popup = animator.gameObject;
            // Scroll starts hidden, and its Content child is the object GroupManager gets as
            // m_contentObject.
            GameObject scroll = SceneKit.Obj("Scroll", popup, false);
            // A hidden GroupItem toggle with an InputToggle of type GroupList and a Label text. It
            // sits on the popup itself, outside Content.
            GameObject item = Hidden(SceneKit.Toggle("GroupItem", popup));
            SceneKit.Add<InputToggle>(item, "m_inputType", BraviRelButtonManager.InputType.GroupList);
            SceneKit.Text("Label", item);
            SceneKit.Add<GroupManager>(popup,
                "m_inputField", SceneKit.Input("GroupName", popup),
                "m_groupObject", item,
                "m_errorObject", Hidden(SceneKit.Text("Error", popup, "검색 결과가 없습니다.")),
                "m_scrollObject", scroll,
                "m_contentObject", SceneKit.Obj("Content", scroll));
            // Search and Select act through BraviRelButton_Title button types, not through
            // TitlePopupButton.
            SceneKit.Add<BraviRelButton_Title>(SceneKit.Button("Search", popup).gameObject, "m_buttonType", BraviRelButtonManager.ButtonType_Title.FINDGROUP_SEARCH);
            SceneKit.Add<BraviRelButton_Title>(SceneKit.Button("Select", popup).gameObject, "m_buttonType", BraviRelButtonManager.ButtonType_Title.FINDGROUP_OK);
            return animator;
        }

        /// <summary>
        /// Hides the component's object and returns that object, for fields that take a GameObject.
        /// </summary>
        private static GameObject Hidden(Component component)
        {
            component.gameObject.SetActive(false);
            return component.gameObject;
        }
    }
}
