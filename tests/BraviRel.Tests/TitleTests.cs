/*
 * Drives the title scene's login menu: start-up, sign-in with and without auto-login, finding an
 * ID or password, and each step of sign-up with its refusals. Each test starts clean through
 * Start, which can first put an account on the server directly through BraviRelDBManager. The
 * helpers click and then wait fixed times so popups finish showing or hiding before the next
 * check. Host.Show gives the screen's text wherever a test looks for a message.
 */
using System.Linq;
using System.Text.RegularExpressions;
using BraviRel;
using BraviRelHost;
using CyreNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    public class TitleTests
    {
        /// <summary>
        /// Local and Domain join as Local@Domain to form the account's mail; Name appears in the
        /// welcome text.
        /// </summary>
        const string Id = "tester01", Pw = "pass1234", Name = "홍길동", Local = "tester", Domain = "mail.test";

        static bool Locked(string name)
        {
            // Locked means the button cannot be pressed.
            return !Host.Find(name).GetComponent<Button>().interactable;
        }

        /// <summary>
        /// A fresh start, optionally with an account on the server, waited until the login menu shows.
        /// </summary>
        static void Start(bool account = true)
        {
            TestKit.Start("0.Title");
            // Without an account nothing is uploaded, so created starts true; with one, the upload
            // callback sets it. The 4 s wait covers both the upload and the title cover.
            bool created = !account;
            if (account)
            {
                // Uses the first group the server knows, so the sign-up data names an existing
                // group.
                BraviRelDBManager.Instance.ConnectDB_UploadSignupData(Mflag_DB.mFlag.UploadSignupData,
                    $"{Id}:{Pw}:{Name}:30:1:{Local}@{Domain}:" + TestKit.Server.Groups.First(), ok => created = ok);
            }
            Host.Wait(4f);
            Assert.True(created);
        }

        static void Open(string button)
        {
            Host.Click(button);
            Host.Wait(1f);
        }

        static void Close(string popup, string button = "OK")
        {
            Host.Click(popup + "/" + button);
            Host.Wait(0.6f);
        }

        static void Offline(string button)
        {
            // With no network, the button shows InternetError and no loading screen.
            // NativeClass.Reset brings the network back, so the caller's next click reaches the
            // server.
            com.calrano.zenrorix.NativeClass.SetNetwork("NONE", false);
            Host.Click(button);
            Assert.True(Active("InternetError") && !Active("LoginMenu/Loading"));
            Close("InternetError");
            com.calrano.zenrorix.NativeClass.Reset();
        }

        static void SignIn(string id, string pw)
        {
            Host.Type("SignIn/ID", id);
            Host.Type("SignIn/PW", pw);
            Host.Click("SignIn/OK");
            Host.Wait(0.5f);
        }

        [Fact]
        public void StartUpShowsTheLoginMenuAfterTheCover()
        {
            Start(false);
            Assert.True(Active("LoginMenu/Main"));
            Assert.False(Active("LoginMenu/SignIn"));
            // The cover's Run flag is off once the cover is done.
            Assert.False(Host.Find("TitleCover").GetComponent<Animator>().GetBool("Run"));
        }

        [Fact]
        public void SignInWelcomesAndClosingLoadsMain_WrongOrEmptyInputFails()
        {
            Start();
            Open("Main/SignInMenu");
            // OK with empty fields fails before any request, so no loading screen shows.
            Host.Click("SignIn/OK");
            Assert.True(Active("SignIn_InputError") && !Active("LoginMenu/Loading"));
            // a popup opened while the last one is still closing stays open
            Host.Click("SignIn_InputError/OK");
            // A wrong password needs an extra half second for the server's answer.
            SignIn(Id, "wrong");
            Host.Wait(0.5f);
            Assert.True(Active("SignIn_Failure"));
            Close("SignIn_Failure");

            SignIn(Id, Pw);
            Assert.Equal("안녕하세요. " + Name + "님, 환영합니다.", TextOf("SignIn_Success/Contents"));
            string loaded = null;
            // Scene loading is replaced so it records the scene name instead of building the
            // scene; closing the welcome loads 1.Main.
            Engine.SceneBuilder = scene => loaded = scene;
            Close("SignIn_Success");
            Host.Wait(0.5f);
            Assert.Equal("1.Main", loaded);
        }

        [Fact]
        public void AutoLoginSignsInAfterARestart_OfflineShowsInternetError()
        {
            Start();
            Open("Main/SignInMenu");
            // With auto-login on, the sign-in is saved. Restart keeps the saved data and the
            // server, so the next start signs in by itself.
            Host.SetToggle("SignIn/AutoLogin", true);
            SignIn(Id, Pw);
            Assert.True(Active("SignIn_Success"));

            TestKit.Restart("0.Title");
            Host.Wait(4f);
            Assert.True(Active("SignIn_Success"));

            // With the network down, the restart shows InternetError instead of signing in.
            com.calrano.zenrorix.NativeClass.SetNetwork("NONE", false);
            TestKit.Restart("0.Title");
            Host.Wait(4f);
            Assert.True(Active("InternetError"));
            Assert.False(Active("SignIn_Success"));
        }

        [Fact]
        public void FindIdShowsTheIdOnlyForTheRightNameAndMail()
        {
            Start();
            Open("Main/SignInMenu");
            Open("SignIn/FindIDMenu");
            // OK stays locked until the name and both mail parts are filled.
            Assert.True(Locked("FindID/OK"));
            Host.Type("FindID/Name", "Nobody");
            Host.Type("FindID/MailLocal", Local);
            Assert.True(Locked("FindID/OK"));
            Host.Type("FindID/MailDomain", Domain);
            Assert.False(Locked("FindID/OK"));
            // First offline, then online: a name that doesn't match the mail fails.
            Offline("FindID/OK");
            Host.Click("FindID/OK");
            Host.Wait(0.5f);
            Assert.True(Active("FindID_Failure"));
            Close("FindID_Failure");

            Host.Type("FindID/Name", Name);
            Host.Click("FindID/OK");
            Host.Wait(0.5f);
            Assert.Equal("아이디는 " + Id + " 입니다.", TextOf("FindID_Success/Contents"));
            Close("FindID_Success");
            Host.Wait(1f);
            Assert.True(Active("LoginMenu/SignIn"));
        }

        [Fact]
        public void FindPwMailsTheAccountOnlyForTheRightIdAndMail()
        {
            Start();
            Open("Main/SignInMenu");
            Open("SignIn/FindPWMenu");
            Host.Type("FindPW/ID", "nobody99");
            Host.Type("FindPW/MailLocal", Local);
            Host.Type("FindPW/MailDomain", Domain);
            Offline("FindPW/OK");
            Host.Click("FindPW/OK");
            Host.Wait(0.5f);
            Assert.True(Active("FindPW_Failure"));
            // Neither the offline attempt nor the wrong-ID attempt sends a mail.
            Assert.Empty(TestKit.Server.Mails);
            Close("FindPW_Failure");

            Host.Type("FindPW/ID", Id);
            Host.Click("FindPW/OK");
            Host.Wait(0.5f);
            Assert.True(Active("FindPW_Success"));
            // The right ID and mail send a mail to that address.
            Assert.Contains(Local + "@" + Domain, TestKit.Server.Mails.Last());
        }

        [Fact]
        public void CheckIdLocksOnAFreeIdOfSixToTwelveCharacters()
        {
            Start();
            Open("Main/SignUpMenu");
            // Five and thirteen characters are out of range and fail before any server check.
            foreach (string id in new[] { "abcde", "abcdefghijklm" })
            {
                Host.Type("SignUp/ID", id);
                Host.Click("SignUp/CheckID");
                Assert.True(Active("CheckIdError"));
                Close("CheckIdError");
            }
            // The account from Start already holds this ID, so it is taken.
            Host.Type("SignUp/ID", Id);
            Host.Click("SignUp/CheckID");
            Host.Wait(0.5f);
            Assert.True(Active("CheckIdFailure"));
            Close("CheckIdFailure");

            // Six characters and free: the check passes, the button locks and the ID is stored for
            // sign-up.
            Host.Type("SignUp/ID", "abcdef");
            Host.Click("SignUp/CheckID");
            Host.Wait(0.5f);
            Assert.True(Active("CheckIdSuccess"));
            Close("CheckIdSuccess");
            Assert.True(Locked("SignUp/CheckID"));
            Assert.Equal("abcdef", DataManagementManager.Instance.GetSignUpID);
        }

        static void VerifyMail(string local, string domain)
        {
            Host.Type("SignUp/MailLocal", local);
            Host.Type("SignUp/MailDomain", domain);
            Host.Click("SignUp/CheckMail");
            Host.Click("CheckMailSuccess/Send");
            Host.Wait(0.5f);
            // The code is the first run of six digits in the last mail the server recorded.
            Host.Type("CheckMailSuccess/Verify/Code", Regex.Match(TestKit.Server.Mails.Last(), @"\d{6}").Value);
            Host.Click("CheckMailSuccess/Verify/Confirm");
        }

        [Fact]
        public void MailCheckVerifiesTheMailedCodeOnly()
        {
            Start(false);
            Open("Main/SignUpMenu");
            // Without a domain the mail check fails at once.
            Host.Type("SignUp/MailLocal", "new");
            Host.Click("SignUp/CheckMail");
            Assert.True(Active("CheckMailError"));
            Close("CheckMailError");

            Host.Type("SignUp/MailLocal", "new");
            Host.Type("SignUp/MailDomain", Domain);
            Host.Click("SignUp/CheckMail");
            Assert.Equal("new@" + Domain + "로 인증 메일을 보내겠습니까?", TextOf("CheckMailSuccess/Contents"));
            Host.Click("CheckMailSuccess/Send");
            Host.Wait(0.5f);
            // A wrong code shows the error and leaves the mail unverified.
            Host.Type("CheckMailSuccess/Verify/Code", "000000x");
            Host.Click("CheckMailSuccess/Verify/Confirm");
            Assert.True(Active("CheckMailSuccess/Verify/Error"));
            Assert.False(DataManagementManager.Instance.GetResultDuplicationMail);

            Host.Type("CheckMailSuccess/Verify/Code", Regex.Match(TestKit.Server.Mails.Last(), @"\d{6}").Value);
            Host.Click("CheckMailSuccess/Verify/Confirm");
            Assert.True(DataManagementManager.Instance.GetResultDuplicationMail);
            Close("CheckMailSuccess", "Done");
            Assert.True(Locked("SignUp/CheckMail"));
        }

        static void PickGroup(string part)
        {
            Host.Click("SignUp/FindGroup");
            Host.Type("FindGroupMenu/GroupName", part);
            Host.Click("FindGroupMenu/Search");
            Host.Wait(0.5f);
        }

        [Fact]
        public void FindGroupListsMatchesAndPutsThePickInTheForm_EmptySearchOrNoServerShowsError()
        {
            Start(false);
            Open("Main/SignUpMenu");
            Host.Click("SignUp/FindGroup");
            // Searching with an empty name shows the error.
            Host.Click("FindGroupMenu/Search");
            Assert.True(Active("FindGroupMenu/Error"));

            PickGroup("Brain");
            Assert.False(Active("FindGroupMenu/Error"));
            string list = Host.Show();
            // The search matches part of the name: both Brain centres are listed, and Daegu is
            // not.
            Assert.True(list.Contains("Seoul Brain Center") && list.Contains("Busan Brain Center") && !list.Contains("Daegu"));
            // Ticking the first listed item and pressing Select closes the menu and fills the
            // form's group field.
            Host.SetToggle("FindGroupMenu/Scroll/Content/GroupItem(Clone)", true);
            Host.Click("FindGroupMenu/Select");
            Host.Wait(0.6f);
            Assert.False(Active("FindGroupMenu"));
            Assert.Equal("Seoul Brain Center", TextOf("SignUp/Group"));

            TestKit.Server.Stop();
            try
            {
                PickGroup("Brain");
                // With the server stopped, the search shows the error text instead of a list.
                Assert.Contains("\"에러\"", Host.Show());
            }
            finally
            {
                TestKit.Server.Start();
            }
        }

        /// <summary>
        /// pwConfirm is separate from Pw so a test can make the two differ; the group comes from
        /// the server's first group.
        /// </summary>
        static void FillSignUp(string id, string pwConfirm)
        {
            Host.Type("SignUp/ID", id);
            Host.Type("SignUp/PW", Pw);
            Host.Type("SignUp/PW_Confirm", pwConfirm);
            Host.Type("SignUp/Name", Name);
            Host.Type("SignUp/Age", "30");
            Host.Type("SignUp/MailLocal", Local);
            Host.Type("SignUp/MailDomain", Domain);
            PickGroup(TestKit.Server.Groups.First());
            Host.SetToggle("FindGroupMenu/Scroll/Content/GroupItem(Clone)", true);
            Host.Click("FindGroupMenu/Select");
            Host.Wait(0.6f);
        }

        [Fact]
        public void SignUpCreatesAnAccountThatSignsIn()
        {
            Start(false);
            Open("Main/SignUpMenu");
            FillSignUp(Id, Pw);
            // The order is ID check, mail check, both terms, then OK. A success popup shows, and
            // signing in with the new account welcomes Name.
            Host.Click("SignUp/CheckID");
            Host.Wait(0.5f);
            Close("CheckIdSuccess");
            VerifyMail(Local, Domain);
            Close("CheckMailSuccess", "Done");
            Host.SetToggle("SignUp/TermsUse", true);
            Host.SetToggle("SignUp/TermsService", true);
            Host.Click("SignUp/OK");
            Host.Wait(0.5f);
            Assert.True(Active("SignInSuccess"));
            Close("SignInSuccess");
            Host.Wait(1f);

            SignIn(Id, Pw);
            Assert.Equal("안녕하세요. " + Name + "님, 환영합니다.", TextOf("SignIn_Success/Contents"));
        }

        static void Refused(string reason)
        {
            // Each refusal is read from the screen text, and no success popup may show.
            Host.Click("SignUp/OK");
            Host.Wait(0.5f);
            Assert.Contains(reason, Host.Show());
            Assert.False(Active("SignInSuccess"));
        }

        [Fact]
        public void SignUpRefusesAMismatchAMissingTermAnUncheckedIdAndAnUnverifiedMail()
        {
            Start(false);
            Open("Main/SignUpMenu");
            // Each refusal is fixed in turn to reveal the next one: the password mismatch, then a
            // missing term, then the unchecked ID, then the unverified mail.
            FillSignUp(Id, "other");
            Host.SetToggle("SignUp/TermsUse", true);
            Refused("비밀번호가 일치하지 않습니다.");
            Host.Type("SignUp/PW_Confirm", Pw);
            Refused("약관에 모두 동의해주세요.");
            Host.SetToggle("SignUp/TermsService", true);
            Refused("아이디 중복확인을 해주세요.");
            Host.Click("SignUp/CheckID");
            Host.Wait(0.5f);
            Close("CheckIdSuccess");
            Refused("이메일 인증을 해주세요.");
        }

        [Fact]
        public void EachTermsButtonOpensItsPage()
        {
            Start(false);
            Open("Main/SignUpMenu");
            Host.Click("SignUp/TermsUsePage");
            // Each terms button opens its own page, read from the last URL opened.
            Assert.EndsWith("privacy.html", Application.lastOpenedURL);
            Host.Click("SignUp/TermsServicePage");
            Assert.EndsWith("contract.html", Application.lastOpenedURL);
        }

        [Fact]
        public void BackReturnsToTheFirstView()
        {
            Start(false);
            Open("Main/SignInMenu");
            Open("SignIn/FindPWMenu");
            // Back from Find-PW returns to the login menu's first view, not to sign-in.
            Open("FindPW/Back");
            Assert.True(Active("LoginMenu/Main"));
            Assert.False(Active("LoginMenu/FindPW"));
        }
    }
}
