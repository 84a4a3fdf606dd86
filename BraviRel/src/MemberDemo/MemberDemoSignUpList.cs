/*
 * Lets a sign-up form control supply one field of the registration data on demand. While enabled,
 * the component registers a getter on the MemberDemoManager event that matches m_signUpType.
 * Gender uses a Toggle's on state as a bool, and every other type uses an InputField's text.
 * MemberDemoManager.SignUpComplete invokes all of these events and builds an InputList from the
 * returned values, so each field type needs an enabled component. OnDisable removes the same
 * getter from the same event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MemberDemo
{
    public class MemberDemoSignUpList : MonoBehaviour
    {
        /// <summary>
        /// Set in the Inspector. OnEnable and OnDisable both switch on it, so changing it while
        /// enabled would leave the old getter subscribed.
        /// </summary>
        public MemberDemoManager.SignUpType m_signUpType;
        
        private void OnEnable()
        {
            switch (m_signUpType)
            {
                case MemberDemoManager.SignUpType.ID:
                    MemberDemoManager.OnSignUpID += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.PW:
                    MemberDemoManager.OnSignUpPW += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Name:
                    MemberDemoManager.OnSignUpName += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Age:
                    MemberDemoManager.OnSignUpAge += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Gender:
                    // Gender is the only type that uses the bool-returning event, so its object
                    // needs a Toggle rather than an InputField.
                    MemberDemoManager.OnSignUpGender += MyToggleIsOn;
                    break;
                case MemberDemoManager.SignUpType.Group1:
                    MemberDemoManager.OnSignUpGroup1 += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Group2:
                    MemberDemoManager.OnSignUpGroup2 += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Group3:
                    MemberDemoManager.OnSignUpGroup3 += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Number:
                    MemberDemoManager.OnSignUpNumber += MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Semester:
                    MemberDemoManager.OnSignUpSemester += MyInputFieldText;
                    break;
                default:
                    // Reached only for values outside SignUpType, and nothing is subscribed then.
                    Debug.Log("Error");
                    break;
            }
        }

        private void OnDisable()
        {
            switch(m_signUpType)
            {
                case MemberDemoManager.SignUpType.ID:
                    MemberDemoManager.OnSignUpID -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.PW:
                    MemberDemoManager.OnSignUpPW -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Name:
                    MemberDemoManager.OnSignUpName -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Age:
                    MemberDemoManager.OnSignUpAge -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Gender:
                    // This must remove MyToggleIsOn, the same method added for Gender, or the
                    // Toggle getter stays on the static event.
                    MemberDemoManager.OnSignUpGender -= MyToggleIsOn;
                    break;
                case MemberDemoManager.SignUpType.Group1:
                    MemberDemoManager.OnSignUpGroup1 -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Group2:
                    MemberDemoManager.OnSignUpGroup2 -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Group3:
                    MemberDemoManager.OnSignUpGroup3 -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Number:
                    MemberDemoManager.OnSignUpNumber -= MyInputFieldText;
                    break;
                case MemberDemoManager.SignUpType.Semester:
                    MemberDemoManager.OnSignUpSemester -= MyInputFieldText;
                    break;
                default:
                    Debug.Log("Error");
                    break;
            }
        }

        private string MyInputFieldText()
        {
            // The text is read at call time, so the manager gets whatever is typed when sign-up
            // completes.
            return GetComponent<InputField>().text;
        }

        private bool MyToggleIsOn()
        {
            // Returns the Toggle's current isOn, which is passed as the Gender argument of
            // InputList.
            return GetComponent<Toggle>().isOn;
        }
    }
}
