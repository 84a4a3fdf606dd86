/*
 * Checks BraviRelUIManager's screen history, back navigation and popups in 0.Title, then the
 * headset warning popups in 1.Main, within one test. The static OnActiveBackButton event is
 * recorded into a local flag. The handler is removed in finally, so the static event drops it even
 * when an assert fails.
 */
using BraviRelHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    public class UIManagerTests
    {
        [Fact]
        public void ScreensHistoryBackPopupAndHeadsetWarnings()
        {
            TestKit.Start("0.Title");
            BraviRelUIManager manager = BraviRelUIManager.Instance;
            bool back = false;
            // back holds the last value the event raised.
            BraviRelUIManager.ActiveBackButtonEventHandler onBack = value => back = value;
            BraviRelUIManager.OnActiveBackButton += onBack;
            try
            {
                manager.SignUpMenuActivationUI();
                Assert.False(Active("BraviRelUIManager/SignUp"));
                // Activation appears only after a frame. On the first screen, back stays false.
                Engine.Step();
                Assert.True(Active("BraviRelUIManager/SignUp") && !back);
                manager.FindIDMenuActivationUI();
                Engine.Step();
                // Opening a second screen hides the first and raises back as true.
                Assert.True(Active("BraviRelUIManager/FindID") && !Active("BraviRelUIManager/SignUp") && back);
                // Going back restores SignUp at once, lowers back and plays the back-click clip.
                manager.StartBackButton();
                Assert.True(Active("BraviRelUIManager/SignUp") && !Active("BraviRelUIManager/FindID") && !back);
                Assert.Equal("Button_BackClick", Host.Find("SoundManager/Button").GetComponent<AudioSource>().lastPlayedClip.name);

                manager.SetPopupMessage("에러", "잠시 후 다시 시도해주세요.");
                manager.StartFailPopupWindow();
                // This popup is checked after a frame. The second popup below is active without
                // one.
                Engine.Step();
                Assert.Equal("에러", Host.Find("BraviRelUIManager/Popup/Title").GetComponent<Text>().text);
                Assert.Equal("잠시 후 다시 시도해주세요.", Host.Find("BraviRelUIManager/Popup/Contents").GetComponent<Text>().text);
                Host.Click("Popup/OK");
                Assert.False(Active("BraviRelUIManager/Popup"));
                manager.SetPopupMessage("회원가입 실패", "비밀번호가 일치하지 않습니다.");
                manager.StartFailPopupWindow();
                Assert.True(Active("BraviRelUIManager/Popup"));
                Assert.Equal("비밀번호가 일치하지 않습니다.", TextOf("BraviRelUIManager/Popup/Contents"));

                // 1.Main holds the headset manager; the brain monitor is an in-session screen.
                TestKit.Start("1.Main");
                Host.Click("BrainMonitor");
                // Two frames with the scene's starting headset values raise no warning.
                Engine.Step(2);
                Assert.False(Active("Popup/ConnectionError"));
                // A first headset value of 50 raises ConnectionError alone after a frame.
                // Returning it to 0 hides the popup without a frame.
                Host.Headset(50, 50, 50);
                Engine.Step();
                Assert.True(Active("Popup/ConnectionError") && !Active("Popup/ConnectionFailed") && !Active("Popup/DisConnected"));
                Host.Headset(0, 50, 50);
                Assert.False(Active("Popup/ConnectionError"));
            }
            finally
            {
                BraviRelUIManager.OnActiveBackButton -= onBack;
            }
        }
    }
}
