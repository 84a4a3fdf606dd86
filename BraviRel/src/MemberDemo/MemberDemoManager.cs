/*
 * Coordinates the member demo screens. It pulls login and sign-up values from input components
 * through static events that return their current contents, passes them to a MemberManager
 * command, and switches between the menu and sign-up panels when DBConnection reports results.
 * Input components subscribe themselves, so the manager holds no references to the fields. Results
 * arrive through DBConnection.OnLogin and OnSignUp, which are subscribed only while this component
 * is enabled.
 */
using ZenroRix;
using UnityEngine;

namespace MemberDemo
{
    public class MemberDemoManager : MonoBehaviour
    {
        public GameObject m_menuUI;
        public GameObject m_signUpUI;
        private static MemberDemoManager _instance;
        private MemberManager m_MemberManager;

        public static MemberDemoManager Instance
        {
            get
            {
                // UnityEngine.Object's bool conversion is false both for null and for a destroyed
                // instance, so a destroyed manager is replaced by a found or newly created one.
                if (_instance == false)
                {
                    _instance = FindObjectOfType<MemberDemoManager>();
                    if (_instance == false)
                    {
                        // With no manager in the scene, a bare GameObject carrying this component
                        // is created, and its panel fields are left unassigned.
                        GameObject container = new GameObject();
                        container.name = "MemberDemoManager";
                        _instance = container.AddComponent(typeof(MemberDemoManager)) as MemberDemoManager;
                    }
                }
                return _instance;
            }
        }
        public enum ButtonType
        {
            Login,
            SignUp,
            SignUpComplete,
            BackButton
        }
        public enum LoginType
        {
            ID,
            PW
        }

        public enum SignUpType
        {
            ID,
            PW,
            Name,
            Age,
            Gender,
            Group1,
            Group2,
            Group3,
            Number,
            Semester
        }

        public delegate string LoginEventHandler();
        /// <summary>
        /// When several components subscribe, invoking the multicast delegate returns only the last
        /// subscriber's value.
        /// </summary>
        public static event LoginEventHandler OnLoginID;
        public static event LoginEventHandler OnLoginPW;

        public delegate string SignUpStringEventHandler();
        public static event SignUpStringEventHandler OnSignUpID, OnSignUpPW, OnSignUpName, OnSignUpAge,
            OnSignUpGroup1, OnSignUpGroup2, OnSignUpGroup3, OnSignUpNumber, OnSignUpSemester;

        public delegate bool SignUpBoolEventHandler();
        public static event SignUpBoolEventHandler OnSignUpGender;

        private void Awake()
        {
            if (m_MemberManager == null)
            {
                // The MemberManager is bound to this GameObject and created once, before OnEnable
                // runs.
                m_MemberManager = new MemberManager(gameObject);
            }
        }
        
        private void OnEnable()
        {
            DBConnection.OnLogin += LoginResult;
            DBConnection.OnSignUp += SignUpResult;
        }

        private void OnDisable()
        {
            DBConnection.OnLogin -= LoginResult;
            DBConnection.OnSignUp -= SignUpResult;
        }

        public void Login()
        {
            // Stops if either provider yields null; otherwise both events are invoked again to get
            // the values passed below.
            if (OnLoginID() == null || OnLoginPW() == null)
            {
                return;
            }
            
            m_MemberManager.GetCommand.Login(OnLoginID(), OnLoginPW());
        }

        private void LoginResult(bool result)
        {
            if (result == true)
            {
                Debug.Log("Login Success");
                m_signUpUI.SetActive(false);
                m_menuUI.SetActive(false);
            }
            else
            {
                Debug.Log("Login Fail");
            }
        }

        private void SignUpResult(int result)
        {
            // The result arrives as an int and is compared with MembershipResult.Success cast to
            // int; on success the view returns to the menu.
            if (result.Equals((int)MembershipResult.Success))
            {
                m_signUpUI.SetActive(false);
                m_menuUI.SetActive(true);
            }
            else
            {
                Debug.Log("SignUp Fail");
            }
        }
        
        public void SignUp()
        {
            m_menuUI.SetActive(false);
            m_signUpUI.SetActive(true);
        }

        public void SignUpComplete()
        {
            InputList inputList = new InputList(
                OnSignUpID(),
                OnSignUpPW(),
                OnSignUpName(),
                OnSignUpAge(),
                OnSignUpGender(),
                OnSignUpGroup1(),
                OnSignUpGroup2(),
                OnSignUpGroup3(),
                OnSignUpNumber(),
                OnSignUpSemester());

            m_MemberManager.GetCommand.SignUp(inputList);
        }
        

        public void BackButton()
        {
            m_signUpUI.SetActive(false);
            m_menuUI.SetActive(true);
        }
    }
}
