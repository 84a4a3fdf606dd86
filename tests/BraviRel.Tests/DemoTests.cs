/*
 * Drives the demo scenes through Host, with the headset and phone state set by ThinkgearPlugins
 * and NativeClass. It covers the Bluetooth chain and live EEG values, a band string too short to
 * parse, the member sign-up and login screens, and the network readout. Host.Wait lets the scene's
 * timed steps run before each check.
 */
using BraviRelHost;
using com.calrano.thinkgeartest;
using com.calrano.zenrorix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    public class DemoTests
    {
        [Fact]
        public void ChainConnectsHeadsetShowsLiveValuesAndSendsCommands()
        {
            TestKit.Start("Demo");
            // With the adapter present but not enabled, the chain stops at the enable prompt.
            // Enabling it lets the chain pass both the Bluetooth and Thinkgear steps, which hides
            // both prompts.
            NativeClass.SetBluetooth(true, false);
            Host.Wait(0.5f);
            Assert.True(Active("BluetoothEnabledUI"));
            Assert.Equal("BluetoothAdapter : True", TextOf("BluetoothAdapter"));
            NativeClass.SetBluetooth(true, true);
            Host.Wait(1.5f);
            Assert.False(Active("BluetoothEnabledUI") || Active("ThinkgearEnabledUI"));
            Assert.Equal("BluetoothEnabled : True", TextOf("BluetoothEnabled"));
            Assert.Equal("ThinkgearEnabled : True", TextOf("ThinkgearEnabled"));

            // The eight comma-separated band values map in order, so the eighth, 8, shows as
            // MIDDLE_GAMMA; Engine.Step lets one frame read them.
            ThinkgearPlugins.SetReading(0, 70, 40, 12, "1,2,3,4,5,6,7,8");
            Engine.Step();
            Assert.Equal("Attention : 70", TextOf("Attention"));
            Assert.Equal("Raw : 12", TextOf("Raw"));
            Assert.Equal("MIDDLE_GAMMA : 8", TextOf("MIDDLE_GAMMA"));

            // Red starts saving from the current reading; a second Red clears what was saved before.
            Host.Click("RedButton");
            // Worked trace: the first Red saves the current 70, and this reading adds 80 for
            // "70,80". The second Red clears and starts again from 80, which is all that remains
            // after Green. Each Red sends AT+SD and Green sends AT+ED.
            Host.Headset(0, 80, 40);
            Assert.Equal("저장된 Att 값 : 70,80", TextOf("SaveAttention"));
            Host.Click("RedButton");
            Host.Click("GreenButton");
            Assert.Equal(new[] { "AT+SD", "AT+SD", "AT+ED" }, ThinkgearPlugins.Sent);
            Assert.Equal("저장된 Att 값 : 80", TextOf("SaveAttention"));
        }

        [Fact]
        public void ChainStopsWithoutBluetoothAdapter()
        {
            TestKit.Start("Demo");
            NativeClass.SetBluetooth(false, false);
            // Without an adapter the chain ends at its first step: the enabled texts keep an empty
            // value, and no attention value shows even after three seconds.
            Host.Wait(3f);
            Assert.Equal("BluetoothAdapter : False", TextOf("BluetoothAdapter"));
            Assert.Equal("BluetoothEnabled : ", TextOf("BluetoothEnabled"));
            Assert.Equal("ThinkgearEnabled : ", TextOf("ThinkgearEnabled"));
            Assert.Equal("", TextOf("Attention"));
        }

        [Fact]
        public void MalformedEegStringReadsAsZeroBands()
        {
            // Three values instead of eight convert to the default EEGPOWER, with every band zero,
            // and nothing is thrown.
            MindData.EEGPOWER power = new ZenroRix.ThinkgearAndroid(new MindData.MindDataType()).DataConversion("1,2,3");
            Assert.Equal(default(MindData.EEGPOWER), power);
        }

        [Fact]
        public void SignUpThenLogInAndTakenIdOrEmptyFieldFails()
        {
            TestKit.Start("MemberDemo");
            Host.Click("SignUpButton");
            foreach (string field in new[] { "ID", "PW", "Name", "Age", "Group1", "Group2", "Group3", "Number", "Semester" })
            {
                // ID and PW get real values; every other field gets "x", so none is empty.
                Host.Type("SignUp" + field, field == "ID" ? "demo01" : field == "PW" ? "pw1234" : "x");
            }
            Host.Click("SignUpCompleteButton");
            Host.Wait(0.2f);
            Assert.True(Active("MenuUI") && !Active("SignUpUI"));

            // The same ID again is taken; an empty field fails before the server is asked.
            Host.Click("SignUpButton");
            // The form still holds demo01, which is now taken, so completing again keeps the
            // sign-up screen open.
            Host.Click("SignUpCompleteButton");
            Host.Wait(0.2f);
            Assert.True(Active("SignUpUI"));
            Host.Type("SignUpSemester", "");
            Host.Type("SignUpID", "demo02");
            Host.Click("SignUpCompleteButton");
            Host.Wait(0.2f);
            Assert.True(Active("SignUpUI"));

            // the server goes away after the ID check: the account is not made
            Host.Type("SignUpSemester", "x");
            Host.Click("SignUpCompleteButton");
            // The server is started again in finally, so later tests still have it even if the
            // wait throws.
            TestKit.Server.Stop();
            try
            {
                Host.Wait(0.2f);
            }
            finally
            {
                TestKit.Server.Start();
            }
            Assert.True(Active("SignUpUI"));
            Host.Click("BackButton");

            // With only the ID typed, login fails and the menu stays. Adding the password signs
            // in, and both the menu and the sign-up screen close.
            Host.Type("LoginID", "demo01");
            Host.Click("LoginButton");
            Host.Wait(0.2f);
            Assert.True(Active("MenuUI"));
            Host.Type("LoginPW", "pw1234");
            Host.Click("LoginButton");
            Host.Wait(0.2f);
            Assert.False(Active("MenuUI") || Active("SignUpUI"));
        }

        [Fact]
        public void ButtonFillsNetworkNameAndJoinState()
        {
            TestKit.Start("NetworkDemo");
            NativeClass.SetNetwork("MOBILE", false);
            // The network type and join state come straight from NativeClass: MOBILE and False.
            Host.Click("NetworkButton");
            Assert.Equal("MOBILE", TextOf("NetworkName"));
            Assert.Equal("False", TextOf("NetworkJoin"));
        }
    }
}
