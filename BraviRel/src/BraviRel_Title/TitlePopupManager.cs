/*
 * Shows and hides the title screen's popup panels in response to events raised by the network,
 * database and button managers and by popup buttons. SetTitlePopupUI hides the listed panels, then
 * activates one, fills its "Contents" text in three cases and sets its "AniOn" animator flag to
 * true. TitlePopupUIOff clears that flag on the matching panel, may notify LoginMenu listeners or
 * start loading the main scene, and schedules a coroutine that deactivates the panels 0.5 seconds
 * later. Opening a popup stops that pending coroutine through the shared m_titlePopupUIOff handle,
 * so a close followed quickly by an open leaves the new panel visible.
 */
using BraviRelNetwork;
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BraviRel_Title
{
    /// <summary>
    /// Reacts to popup requests only while enabled, since its event subscriptions exist only
    /// between OnEnable and OnDisable.
    /// </summary>
    public class TitlePopupManager : MonoBehaviour
    {
        /// <summary>
        /// Scratch reference to the child Text named "Contents" of whichever panel is being filled;
        /// each message-writing case reassigns it, so it is not tied to one panel.
        /// </summary>
        private Text m_contentsText;

        /// <summary>
        /// Each serialized Animator stands for one popup panel: its GameObject is toggled for
        /// visibility, and its AniOn bool is set true on open and false on close.
        /// </summary>
        [SerializeField] private Animator m_findIDSuccess;
        [SerializeField] private Animator m_findIDFailure;
        [SerializeField] private Animator m_findPWSuccess;
        [SerializeField] private Animator m_findPWFailure;
        [SerializeField] private Animator m_signInInputError;
        [SerializeField] private Animator m_signInFailure;
        /// <summary>
        /// Opened by SignIn_Success. It is not in the deactivation lists of SetTitlePopupUI or
        /// RunTitlePopupUIOff, so once opened only its AniOn flag changes.
        /// </summary>
        [SerializeField] private Animator m_signInSuccess;

        [SerializeField] private Animator m_checkIdSuccess;
        [SerializeField] private Animator m_checkIdFailure;
        [SerializeField] private Animator m_checkIdError;

        [SerializeField] private Animator m_checkMailSuccess;
        [SerializeField] private Animator m_checkMailFailure;
        [SerializeField] private Animator m_checkMailError;

        [SerializeField] private Animator m_findGroupMenu;

        [SerializeField] private Animator m_signInError;
        /// <summary>
        /// Opened by SignInSuccess, a separate enum value from SignIn_Success, which uses
        /// m_signInSuccess instead.
        /// </summary>
        [SerializeField] private Animator m_signInOkSuccess;

        [SerializeField] private Animator m_set;
        [SerializeField] private Animator m_internetError;

        /// <summary>
        /// Activated when the SignIn_Success popup is closed, just before the main scene starts
        /// loading; nothing in this class deactivates it.
        /// </summary>
        [SerializeField] private GameObject m_signInStart;

        /// <summary>
        /// Animator bool parameter name, set true to open a panel and false to close it.
        /// </summary>
        private readonly string m_AniOn = "AniOn";
        /// <summary>
        /// GameObject name of the child Text that receives the message in the FindID_Success,
        /// SignIn_Success and CheckMailSuccess cases.
        /// </summary>
        private readonly string m_contents = "Contents";

        /// <summary>
        /// Reused for both composed messages and cleared before each build, so text from an earlier
        /// popup never carries over.
        /// </summary>
        private StringBuilder m_stringBuilder = new StringBuilder();
        /// <summary>
        /// Fixed text pieces: 1 and 2 wrap the message passed with FindID_Success, and 3 and 4 wrap
        /// the message passed with SignIn_Success.
        /// </summary>
        private readonly string m_idMessage1 = "아이디는 ";
        private readonly string m_idMessage2 = " 입니다.";
        private readonly string m_idMessage3 = "안녕하세요. ";
        private readonly string m_idMessage4 = "님, 환영합니다.";

        /// <summary>
        /// Created once and yielded by both LoadAsyncScene and RunTitlePopupUIOff, so both wait the
        /// same 0.5 seconds.
        /// </summary>
        private WaitForSeconds m_wait = new WaitForSeconds(0.5f);
        /// <summary>
        /// Handle of the latest RunTitlePopupUIOff; each TitlePopupUIOff call overwrites it, so
        /// SetTitlePopupUI can stop only the most recently started one.
        /// </summary>
        private Coroutine m_titlePopupUIOff;

        /// <summary>
        /// Selects the panel in both SetTitlePopupUI and TitlePopupUIOff. CheckMailSuccessEnd has
        /// no panel of its own and has an effect only on the close path.
        /// </summary>
        public enum TitlePopupUI
        {
            FindID_Success,
            FindID_Failure,
            FindPW_Success,
            FindPW_Failure,
            SignIn_InputError,
            SignIn_Failure,
            SignIn_Success,

            CheckIdSuccess,
            CheckIdFailure,
            CheckIdError,

            CheckMailSuccess,
            CheckMailFailure,
            CheckMailError,
            CheckMailSuccessEnd,

            FindGroupMenu,

            SignInError,
            SignInSuccess,

            Set,
            InternetError
        }

        /// <summary>
        /// Raised with LoginMenu.LoginMenuUI.signin when the FindID_Success, FindPW_Success or
        /// SignInSuccess popup closes; the null checks skip raising it when nothing has subscribed.
        /// </summary>
        public delegate void LoginMenuUIEventHandler(LoginMenu.LoginMenuUI loginMenuUI);
        public static event LoginMenuUIEventHandler OnSetLoginMenuUI;

        /// <summary>
        /// Every += here has a matching -= in OnDisable; without that, the static events would keep
        /// calling into this component after it is disabled or destroyed.
        /// </summary>
        private void OnEnable()
        {
            BraviRelNetworkManager.OnSetTitlePopup += SetTitlePopupUI;
            TitlePopupButton.OnTitlePopupButtonClick += TitlePopupUIOff;

            BraviRel.BraviRelButtonManager.OnSetTitlePopup += SetTitlePopupUI;
            BraviRel.BraviRelButtonManager.OnTitlePopupButtonClick += TitlePopupUIOff;

            CyreNex.BraviRelDBManager.OnSetTitlePopup += SetTitlePopupUI;
            CyreNex.BraviRelDBManager.OnTitlePopupButtonClick += TitlePopupUIOff;
        }

        private void OnDisable()
        {
            BraviRelNetworkManager.OnSetTitlePopup -= SetTitlePopupUI;
            TitlePopupButton.OnTitlePopupButtonClick -= TitlePopupUIOff;

            BraviRel.BraviRelButtonManager.OnSetTitlePopup -= SetTitlePopupUI;
            BraviRel.BraviRelButtonManager.OnTitlePopupButtonClick -= TitlePopupUIOff;

            CyreNex.BraviRelDBManager.OnSetTitlePopup -= SetTitlePopupUI;
            CyreNex.BraviRelDBManager.OnTitlePopupButtonClick -= TitlePopupUIOff;
        }

        /// <summary>
        /// Close path: clears AniOn on the panel named by the value but leaves its GameObject
        /// active until RunTitlePopupUIOff hides it 0.5 seconds later.
        /// </summary>
        private void TitlePopupUIOff(TitlePopupUI titlePopupUI)
        {
            switch (titlePopupUI)
            {
                case TitlePopupUI.FindID_Success:
                    m_findIDSuccess.SetBool(m_AniOn, false);
                    if (OnSetLoginMenuUI != null)
                        OnSetLoginMenuUI(LoginMenu.LoginMenuUI.signin);
                    break;
                case TitlePopupUI.FindID_Failure:
                    m_findIDFailure.SetBool(m_AniOn, false);
                    break;

                case TitlePopupUI.FindPW_Success:
                    m_findPWSuccess.SetBool(m_AniOn, false);
                    if (OnSetLoginMenuUI != null)
                        OnSetLoginMenuUI(LoginMenu.LoginMenuUI.signin);
                    break;
                case TitlePopupUI.FindPW_Failure:
                    m_findPWFailure.SetBool(m_AniOn, false);
                    break;

                case TitlePopupUI.SignIn_InputError:
                    m_signInInputError.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.SignIn_Failure:
                    m_signInFailure.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.SignIn_Success:
                    // Closing SignIn_Success activates m_signInStart and starts the scene load,
                    // which waits the same 0.5 seconds as the deactivation coroutine started
                    // below.
                    m_signInStart.gameObject.SetActive(true);
                    m_signInSuccess.SetBool(m_AniOn, false);
                    StartCoroutine(LoadAsyncScene());
                    break;

                case TitlePopupUI.CheckIdSuccess:
                    m_checkIdSuccess.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.CheckIdFailure:
                    m_checkIdFailure.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.CheckIdError:
                    m_checkIdError.SetBool(m_AniOn, false);
                    break;

                case TitlePopupUI.CheckMailSuccess:
                    m_checkMailSuccess.SetBool(m_AniOn, false);
                    break;
                // Closes the same panel as CheckMailSuccess. Passing this value to SetTitlePopupUI
                // reaches its default case, which only hides the panels.
                case TitlePopupUI.CheckMailSuccessEnd:
                    m_checkMailSuccess.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.CheckMailFailure:
                    m_checkMailFailure.SetBool(m_AniOn, false);
                    break;

                case TitlePopupUI.CheckMailError:
                    m_checkMailError.SetBool(m_AniOn, false);
                    break;

                case TitlePopupUI.FindGroupMenu:
                    m_findGroupMenu.SetBool(m_AniOn, false);
                    break;

                case TitlePopupUI.SignInError:
                    m_signInError.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.SignInSuccess:
                    m_signInOkSuccess.SetBool(m_AniOn, false);
                    if (OnSetLoginMenuUI != null)
                        OnSetLoginMenuUI(LoginMenu.LoginMenuUI.signin);
                    break;

                case TitlePopupUI.Set:
                    m_set.SetBool(m_AniOn, false);
                    break;
                case TitlePopupUI.InternetError:
                    m_internetError.SetBool(m_AniOn, false);
                    break;
                default:
                    break;
            }

            // This runs for every value, including default. All popups are deactivated 0.5 s
            // later, unless SetTitlePopupUI opens one within that window.
            m_titlePopupUIOff = StartCoroutine(RunTitlePopupUIOff());
        }

        /// <summary>
        /// Waits 0.5 seconds, starts loading the scene named "1.Main", then yields one frame at a
        /// time until isDone. LoadSceneAsync with only a name loads in single mode, replacing the
        /// current scene.
        /// </summary>
        private IEnumerator LoadAsyncScene()
        {
            yield return m_wait;
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("1.Main");
            while (!asyncLoad.isDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Hides the listed panels after the shared delay. A closed panel stays active until this
        /// runs or SetTitlePopupUI hides it, and StopCoroutine from SetTitlePopupUI cancels this
        /// before any panel is touched.
        /// </summary>
        private IEnumerator RunTitlePopupUIOff()
        {
            yield return m_wait;
            m_findIDSuccess.gameObject.SetActive(false);
            m_findIDFailure.gameObject.SetActive(false);
            m_findPWSuccess.gameObject.SetActive(false);
            m_findPWFailure.gameObject.SetActive(false);
            m_signInInputError.gameObject.SetActive(false);
            m_signInFailure.gameObject.SetActive(false);

            m_checkIdSuccess.gameObject.SetActive(false);
            m_checkIdFailure.gameObject.SetActive(false);
            m_checkIdError.gameObject.SetActive(false);

            m_checkMailSuccess.gameObject.SetActive(false);
            m_checkMailFailure.gameObject.SetActive(false);
            m_checkMailError.gameObject.SetActive(false);

            m_findGroupMenu.gameObject.SetActive(false);

            m_signInError.gameObject.SetActive(false);
            m_signInOkSuccess.gameObject.SetActive(false);

            m_set.gameObject.SetActive(false);
            m_internetError.gameObject.SetActive(false);
        }

        /// <summary>
        /// Open path. The pending deactivation is stopped first; otherwise a close just before this
        /// call would hide the new panel 0.5 seconds later. The listed panels are then hidden so
        /// the new one is the only one of them left active.
        /// </summary>
        private void SetTitlePopupUI(TitlePopupUI titlePopupUI, string message)
        {
            if (m_titlePopupUIOff != null)
                StopCoroutine(m_titlePopupUIOff);
            m_findIDSuccess.gameObject.SetActive(false);
            m_findIDFailure.gameObject.SetActive(false);
            m_findPWSuccess.gameObject.SetActive(false);
            m_findPWFailure.gameObject.SetActive(false);
            m_signInInputError.gameObject.SetActive(false);
            m_signInFailure.gameObject.SetActive(false);

            m_checkIdSuccess.gameObject.SetActive(false);
            m_checkIdFailure.gameObject.SetActive(false);
            m_checkIdError.gameObject.SetActive(false);

            m_checkMailSuccess.gameObject.SetActive(false);
            m_checkMailFailure.gameObject.SetActive(false);
            m_checkMailError.gameObject.SetActive(false);

            m_findGroupMenu.gameObject.SetActive(false);

            m_signInError.gameObject.SetActive(false);
            m_signInOkSuccess.gameObject.SetActive(false);

            m_set.gameObject.SetActive(false);
            m_internetError.gameObject.SetActive(false);

            switch (titlePopupUI)
            {
                case TitlePopupUI.FindID_Success:
                    // Passing true includes inactive children, which matters because the panel has
                    // not been activated yet at this point. If several children are named
                    // "Contents", the last one in the array wins.
                    Text[] findIDText = m_findIDSuccess.GetComponentsInChildren<Text>(true);

                    for (int iterStr = 0; iterStr < findIDText.Length; iterStr++)
                    {
                        if (findIDText[iterStr].transform.name.Equals(m_contents))
                        {
                            m_contentsText = findIDText[iterStr];
                        }
                    }
                    m_findIDSuccess.gameObject.SetActive(true);

                    m_stringBuilder.Clear();
                    m_stringBuilder.Append(m_idMessage1);
                    m_stringBuilder.Append(message);
                    m_stringBuilder.Append(m_idMessage2);

                    // For a message "abc", the builder yields m_idMessage1 + "abc" + m_idMessage2,
                    // that is "아이디는 abc 입니다.".
                    m_contentsText.text = m_stringBuilder.ToString();

                    m_findIDSuccess.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.FindID_Failure:
                    m_findIDFailure.gameObject.SetActive(true);
                    m_findIDFailure.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.FindPW_Success:
                    m_findPWSuccess.gameObject.SetActive(true);
                    m_findPWSuccess.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.FindPW_Failure:
                    m_findPWFailure.gameObject.SetActive(true);
                    m_findPWFailure.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.SignIn_InputError:
                    m_signInInputError.gameObject.SetActive(true);
                    m_signInInputError.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.SignIn_Failure:
                    m_signInFailure.gameObject.SetActive(true);
                    m_signInFailure.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.SignIn_Success:
                    // Same lookup as FindID_Success, on the sign-in success panel.
                    Text[] signInText = m_signInSuccess.GetComponentsInChildren<Text>(true);

                    for (int iterStr = 0; iterStr < signInText.Length; iterStr++)
                    {
                        if (signInText[iterStr].transform.name.Equals(m_contents))
                        {
                            m_contentsText = signInText[iterStr];
                        }
                    }
                    m_signInSuccess.gameObject.SetActive(true);

                    m_stringBuilder.Clear();
                    m_stringBuilder.Append(m_idMessage3);
                    m_stringBuilder.Append(message);
                    m_stringBuilder.Append(m_idMessage4);

                    // For a message "abc", the text becomes m_idMessage3 + "abc" + m_idMessage4,
                    // that is "안녕하세요. abc님, 환영합니다.".
                    m_contentsText.text = m_stringBuilder.ToString();

                    m_signInSuccess.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.CheckIdSuccess:
                    m_checkIdSuccess.gameObject.SetActive(true);
                    m_checkIdSuccess.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.CheckIdFailure:
                    m_checkIdFailure.gameObject.SetActive(true);
                    m_checkIdFailure.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.CheckIdError:
                    m_checkIdError.gameObject.SetActive(true);
                    m_checkIdError.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.CheckMailSuccess:
                    // Same lookup again, but here the text is written before the panel is
                    // activated, and the sentence is built by plain concatenation rather than with
                    // m_stringBuilder.
                    Text[] mailText = m_checkMailSuccess.GetComponentsInChildren<Text>(true);

                    for (int iterStr = 0; iterStr < mailText.Length; iterStr++)
                    {
                        if (mailText[iterStr].transform.name.Equals(m_contents))
                        {
                            m_contentsText = mailText[iterStr];
                        }
                    }

                    // The message is placed in front of the fixed suffix: "abc" gives "abc로 인증 메일을
                    // 보내겠습니까?".
                    m_contentsText.text = message + "로 인증 메일을 보내겠습니까?";
                    m_checkMailSuccess.gameObject.SetActive(true);
                    m_checkMailSuccess.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.CheckMailFailure:
                    m_checkMailFailure.gameObject.SetActive(true);
                    m_checkMailFailure.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.CheckMailError:
                    m_checkMailError.gameObject.SetActive(true);
                    m_checkMailError.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.FindGroupMenu:
                    m_findGroupMenu.gameObject.SetActive(true);
                    m_findGroupMenu.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.SignInError:
                    m_signInError.gameObject.SetActive(true);
                    m_signInError.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.SignInSuccess:
                    m_signInOkSuccess.gameObject.SetActive(true);
                    m_signInOkSuccess.SetBool(m_AniOn, true);
                    break;

                case TitlePopupUI.Set:
                    m_set.gameObject.SetActive(true);
                    m_set.SetBool(m_AniOn, true);
                    break;
                case TitlePopupUI.InternetError:
                    m_internetError.gameObject.SetActive(true);
                    m_internetError.SetBool(m_AniOn, true);
                    break;
                // Reached by CheckMailSuccessEnd and any value not listed above: the panels end up
                // hidden and none is opened.
                default:
                    break;
            }
        }
    }
}
