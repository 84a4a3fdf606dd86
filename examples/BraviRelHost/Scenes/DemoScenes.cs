// The demo scenes Demo (D1), MemberDemo (D2) and NetworkDemo (D3), as the scenes hold them.
using System;
using MemberDemo;
using UnityEngine;
using static BraviRelHost.SceneKit;

namespace BraviRelHost
{
    public static class DemoScenes
    {
        // The adapter → Bluetooth → headset chain with its prompts and texts, a text per live value, the four command buttons.
        public static void BuildDemo()
        {
            GameObject root = Root("Demo");
            // Both prompt holders start inactive, so their texts show only after something
            // switches the holder on.
            GameObject bluetoothEnabledUI = Obj("BluetoothEnabledUI", root, false);
            Text("BluetoothEnabledText", bluetoothEnabledUI, "블루투스를 켜주세요.");
            GameObject thinkgearEnabledUI = Obj("ThinkgearEnabledUI", root, false);
            Text("ThinkgearEnabledText", thinkgearEnabledUI, "헤드셋을 연결해주세요.");
            // DemoScript gets both holders as fields before ActivateRoots, so its Awake already
            // sees them.
            DemoScript demoScript = Add<DemoScript>(root, "m_bluetoothEnabledUI", bluetoothEnabledUI, "m_thinkgearEnabledUI", thinkgearEnabledUI);
            // One text per enum value, named after the value and prefilled with the value and " :
            // " as a label, with DemoBluetoothText on the same object told which value it shows; a
            // new enum value gets its own text with no change here.
            foreach (DemoBluetoothText.BluetoothTextType type in Enum.GetValues(typeof(DemoBluetoothText.BluetoothTextType)))
            {
                Add<DemoBluetoothText>(Text(type.ToString(), root, type + " : ").gameObject, "m_bluetoothTextType", type);
            }
            foreach (DemoText.TextType type in Enum.GetValues(typeof(DemoText.TextType)))
            {
                Add<DemoText>(Text(type.ToString(), root).gameObject, "m_textType", type);
            }
            foreach (SendDataDemo.ColorButton color in Enum.GetValues(typeof(SendDataDemo.ColorButton)))
            {
                // Each color value gets a button named after it with "Button" appended;
                // SendDataButton carries the color, and no click listener is set here.
                Add<SendDataButton>(Button(color + "Button", root).gameObject, "colorButton", color);
            }
            // Bound as a persistent listener to the DemoScript instance added above, so that
            // component has to exist before this line.
            Button("DeleteSavadataButton", root, demoScript.DeleteSavadata);
            ActivateRoots();
        }

        // The login menu and the sign-up panel, each field feeding MemberDemoManager through its list component.
        public static void BuildMemberDemo()
        {
            GameObject root = Root("MemberDemo");
            GameObject menuUI = Obj("MenuUI", root);
            GameObject signUpUI = Obj("SignUpUI", root, false);
            // The manager is added before the buttons because their listeners are bound to its
            // methods.
            MemberDemoManager manager = Add<MemberDemoManager>(root, "m_menuUI", menuUI, "m_signUpUI", signUpUI);
            Add<MemberDemoLoginList>(Input("LoginID", menuUI).gameObject, "m_loginType", MemberDemoManager.LoginType.ID);
            Add<MemberDemoLoginList>(Input("LoginPW", menuUI).gameObject, "m_loginType", MemberDemoManager.LoginType.PW);
            Button("LoginButton", menuUI, manager.Login);
            Button("SignUpButton", menuUI, manager.SignUp);
            foreach (MemberDemoManager.SignUpType type in Enum.GetValues(typeof(MemberDemoManager.SignUpType)))
            {
                // Gender is the one type shown as a toggle; every other sign-up type gets an input
                // field, and MemberDemoSignUpList goes on whichever was made.
                GameObject field = type == MemberDemoManager.SignUpType.Gender ? Toggle("SignUp" + type, signUpUI).gameObject : Input("SignUp" + type, signUpUI).gameObject;
                Add<MemberDemoSignUpList>(field, "m_signUpType", type);
            }
            Button("SignUpCompleteButton", signUpUI, manager.SignUpComplete);
            Button("BackButton", signUpUI, manager.BackButton);
            ActivateRoots();
        }

        // The button that fills the network name and join state.
        public static void BuildNetworkDemo()
        {
            GameObject root = Root("NetworkDemo");
            // The texts and the button are built as arguments before NetworkDemoManager is added
            // to the root; the button gets no listener from here.
            Add<NetworkDemoManager>(root, "m_textName", Text("NetworkName", root), "m_textJoin", Text("NetworkJoin", root), "m_button", Button("NetworkButton", root));
            ActivateRoots();
        }
    }
}
