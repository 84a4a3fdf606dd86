using BraviRel_Main;
using simple;
using UnityEngine;

namespace BraviRel
{
    /// <summary>
    ///  로그인한 정보 관리
    /// </summary>
    public class DataManagementManager : SerializedMonoBehaviour
    {
        /// <summary>
        /// Cached by Instance. Awake keeps the object across scene loads, so this reference stays
        /// valid after a scene change.
        /// </summary>
        private static DataManagementManager _instance;

        /// <summary>
        /// Only the ID and PW fields carry [LocalSerialized]. SaveAutoLogin and LogOut write this
        /// component through IORoot.saveComponent.
        /// </summary>
        [LocalSerialized]
        private string m_userID = string.Empty;     // 로그인 시 자동로그인에 필요한 정보   

        [LocalSerialized]
        private string m_userPW = string.Empty;     // 로그인 시 자동로그인에 필요한 정보

        private string m_userName = string.Empty;   // 실제 이름

        private int m_user_Set = 0;                 // 훈련세트 확인


        // 서버와 통신에 사용되는 데이터
        private int m_feedbackPageManagerUserSet = 0;
        private SingleGameData m_singleGameData = new SingleGameData(); // 싱글게임의 게임 정보
        private int m_mentalGame = 3;   // 정신병 게임 개수
        private int m_cognitiveGame = 3;    // 인지장애 게임 개수

        // 회원가입 페이지에서만 사용되는 데이터
        private string m_signUpID = string.Empty;   // 회원가입할 ID
        private string m_signUpPW = string.Empty;   // 회원가입할 PW
        private string m_signUpMAIL = string.Empty; // 회원가입할 Mail

        private bool m_resultDuplicationMail = false;   // 이메일 중복 여부 확인 결과 값

        /// <summary>
        /// Starts as Training, the first enum member, until SetModeType is called.
        /// </summary>
        private ModeType m_nowMode;     // 현 게임모드

        private bool m_isMainMenu = true; // 메인메뉴인지 메인메뉴가 아닌지

        /// <summary>
        ///  게임 모드
        /// </summary>
        public enum ModeType
        {
            /// <summary>
            /// m_nowMode defaults to the first member, so reordering these changes the starting
            /// mode.
            /// </summary>
            Training,
            Single,
            Multi,
            NoGames
        }

        // 자동로그인 실행 델리게이트
        public delegate void AutoLoginEvent(string id, string pw);

        // 자동로그인 실행 델리게이트 이벤트
        public static event AutoLoginEvent OnAutoLogin;

        public static DataManagementManager Instance
        {
            get
            {
                // Unity treats a destroyed object as false here too, so a destroyed instance is
                // looked up again.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(DataManagementManager)) as DataManagementManager;

                    if (!_instance)
                    {
                        // Created only when no instance exists in any loaded scene. Its Awake then
                        // keeps it across scene loads.
                        GameObject obj = new GameObject();
                        obj.name = "DataManagementManager";
                        _instance = obj.AddComponent(typeof(DataManagementManager)) as DataManagementManager;
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 유저ID 세팅
        /// </summary>
        public string SetUserID
        {
            // Changes memory only. The saved value changes on the next SaveAutoLogin or LogOut.
            set
            {
                m_userID = value;
            }
        }

        /// <summary>
        ///  유저ID 반환
        /// </summary>
        public string GetUserID
        {
            get
            {
                return m_userID;
            }
        }

        /// <summary>
        /// UserName 세팅
        /// </summary>
        public string SetUserName
        {
            set
            {
                m_userName = value;
            }
        }

        public string GetUserName
        {
            get
            {
                return m_userName;
            }
        }

        /// <summary>
        ///  유저의 훈련세트 저장
        /// </summary>
        public int SetUserSet
        {
            set
            {
                m_user_Set = value;
            }
        }

        public int GetUserSet
        {
            get
            {
                return m_user_Set;
            }
        }


        /// <summary>
        ///  싱글 게임의 단계 설정
        /// </summary>
        public int SetFeedbackPageManagerUserSet
        {
            set
            {
                m_feedbackPageManagerUserSet = value;
            }
        }

        /// <summary>
        ///  싱글 게임의 단계 불러오기
        /// </summary>
        public int GetFeedbackPageManagerUserSet
        {
            get
            {
                return m_feedbackPageManagerUserSet;
            }
        }

        /// <summary>
        ///  싱글게임에 필요한 정보 불러오기
        /// </summary>
        public SingleGameData GetSingleGameData
        {
            get
            {
                return m_singleGameData;
            }
        }

        /// <summary>
        ///  정신병 게임의 숫자 불러오는 곳.
        /// </summary>
        public int GetMentalGameKind
        {
            get
            {
                return m_mentalGame;
            }
        }

        /// <summary>
        ///  인지장애 게임의 숫자 불러오는 곳.
        /// </summary>
        public int GetCognitiveGameKind
        {
            get
            {
                return m_cognitiveGame;
            }
        }

        /// <summary>
        ///  정신병 + 인지장애 게임 수
        /// </summary>
        public int GetTotalGameKind
        {
            get
            {
                // The sum of both kinds is doubled. With the defaults 3 and 3, this returns 12.
                return (m_mentalGame + m_cognitiveGame) * 2;
            }
        }

        // 모드 관리
        public ModeType SetModeType
        {
            set
            {
                m_nowMode = value;
            }
        }

        public ModeType GetModeType
        {
            get
            {
                return m_nowMode;
            }
        }


        /// <summary>
        ///  회원가입 ID 설정
        /// </summary>

        public string SetSignUpID
        {
            set
            {
                m_signUpID = value;
            }
        }

        public string GetSignUpID
        {
            get
            {
                return m_signUpID;
            }
        }

        /// <summary>
        ///  이메일 중복의 결과 값 
        /// </summary>
        public bool SetResultDuplicationMail
        {
            set
            {
                m_resultDuplicationMail = value;
            }
        }

        public bool GetResultDuplicationMail
        {
            get
            {
                return m_resultDuplicationMail;
            }
        }

        /// <summary>
        ///  메인메뉴인지 아닌지의 결과 값
        /// </summary>
        public bool SetMainMenu
        {
            set
            {
                m_isMainMenu = value;
            }
        }

        public bool GetMainMenu
        {
            get
            {
                return m_isMainMenu;
            }
        }
        private void Awake()
        {
            // Keeps the instance cached by Instance alive across scene changes.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        ///  자동로그인 저장
        /// </summary>
        public void SaveAutoLogin(string id, string pw)
        {
            m_userID = id;
            m_userPW = pw;
            IORoot.saveComponent(this);
        }

        /// <summary>
        ///  로그아웃
        /// </summary>
        public void LogOut()
        {
            // Clearing both fields makes the next AutoLoginCheck pass empty strings to
            // subscribers.
            m_userID = string.Empty;
            m_userPW = string.Empty;
            IORoot.saveComponent(this);
        }


        /// <summary>
        ///  로그인 전에 자동로그인 확인
        /// </summary>
        public void AutoLoginCheck()
        {
            // A missing ID or a missing PW alone counts as no stored login, and both arguments are
            // then empty.
            if (m_userID.Equals(string.Empty) || m_userPW.Equals(string.Empty))
            {   // 등록되어있지 않은 경우
                // With no subscriber nothing is raised. Subscribe before calling this, and
                // unsubscribe on destroy, since the static event keeps handlers across scene
                // loads.
                if (OnAutoLogin != null)
                {
                    OnAutoLogin(string.Empty, string.Empty);
                }
            }
            else
            {   // 등록되어 있는 경우
                if (OnAutoLogin != null)
                {
                    OnAutoLogin(m_userID, m_userPW);
                }
            }
        }
    }
}
