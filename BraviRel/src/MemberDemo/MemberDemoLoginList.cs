/*
 * Lets an InputField supply the login ID or password on demand. While enabled, the component
 * registers its text getter on the MemberDemoManager event chosen by m_loginType, and the manager
 * pulls the current text whenever it invokes that event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MemberDemo
{
    public class MemberDemoLoginList : MonoBehaviour
    {
        public MemberDemoManager.LoginType m_loginType;

        private void OnEnable()
        {
            switch (m_loginType)
            {
                case MemberDemoManager.LoginType.ID:
                    MemberDemoManager.OnLoginID += MyInputFieldText;
                    break;
                case MemberDemoManager.LoginType.PW:
                    MemberDemoManager.OnLoginPW += MyInputFieldText;
                    break;
                default:
                    Debug.Log("Error");
                    break;
            }
        }

        private void OnDisable()
        {
            // This must pick the same event as OnEnable, so m_loginType should not change while
            // the component is enabled.
            switch (m_loginType)
            {
                case MemberDemoManager.LoginType.ID:
                    MemberDemoManager.OnLoginID -= MyInputFieldText;
                    break;
                case MemberDemoManager.LoginType.PW:
                    MemberDemoManager.OnLoginPW -= MyInputFieldText;
                    break;
                default:
                    Debug.Log("Error");
                    break;
            }
        }

        private string MyInputFieldText()
        {
            return GetComponent<InputField>().text;
        }
    }
}
