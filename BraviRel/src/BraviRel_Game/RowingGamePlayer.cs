/*
 * Moves one kayak racer forward or back along local x during the race. The user racer's pull comes
 * from thinkgear readings compared against a difficulty threshold. A computer racer's pull comes
 * from a random value that is replaced about once per second of accumulated frame time.
 * SetMindData runs only when a reading event arrives, while Update applies the stored values on
 * every frame. Animation speed ramps up during the race and down after the global end. When
 * RowingGameManager raises OnGameEnd, the racer jumps to its assigned podium, doubled in size and
 * without its kayak. The main UI event puts it back on its running position.
 */
using UnityEngine;

namespace BraviRel_Game
{
    public class RowingGamePlayer : MonoBehaviour
    {
        /// <summary>
        /// Set in the inspector. It picks the movement branch, and only User registers as the
        /// camera's player transform.
        /// </summary>
        public RowingGameManager.RowingGamePlayerType playerType; // 해당 객체의 캐릭터 타입

        private RowingGameManager m_rowingGameManager;
        [SerializeField]
        private Animator m_animator;
        /// <summary>
        /// The latest chosen reading, stored for the user racer only. It is reset to 0 on enable,
        /// which means the user drifts back until the first reading arrives.
        /// </summary>
        public int m_mindData; // 마음의 온도 수치
        /// <summary>
        /// Gain chosen by SetDifficulty. It stays 0 until SetDifficulty runs, so before that the
        /// user's pull is zero.
        /// </summary>
        private float m_ff; // 미분계수
        private float m_computerDelay;

        private readonly float m_speed = 0.5f; // 속도
        /// <summary>
        /// Threshold reading. Values above it pull the user forward and values below it pull the
        /// user back.
        /// </summary>
        private int m_N = 30; // 30 : 기본 , 50 : 중간 , 70 : 높음
        private readonly float m_fE = 0.014f;
        private readonly float m_fN = 0.020f;
        private readonly float m_fH = 0.033f;

        /// <summary>
        /// The computer's random drive, from 0 to 99, where 50 is neutral. It starts at 30 on
        /// enable, a slight backward pull until the first re-roll.
        /// </summary>
        private int ComputerSpeed = 30;
        private bool m_isStart = false; // 게임 시작, 종료
        private bool m_isEnd = false; // 게임 시작, 종료

        private float m_aniSpeed = 1f; // 애니메이션 스피드

        /// <summary>
        /// Assigned by RowingGameManager before it raises OnGameEnd. SetPodium reads it.
        /// </summary>
        public Transform SetPodiumTransform { set { m_podium = value; } }
        [SerializeField]
        private Transform m_podium;
        [SerializeField]
        private Transform m_runningPosition;
        [SerializeField]
        private GameObject m_kayak;

        private void OnEnable()
        {
            if (playerType == RowingGameManager.RowingGamePlayerType.User)//마음의 온도
            {
                // Only the user racer answers the camera's request for a player transform.
                CameraWalking.OnGetPlayerTransform += UserTransform;
            }
            BraviRel_Main.GameManager.OnGameStart += GameStartEvent;
            BraviRel.BraviRelThinkgearManager.OnThinkgearGoodEvent += SetMindData;
            BraviRel_Main.GameManager.OnGameEnd += GameEndEvent;
            RowingGameManager.OnGameEnd += SetPodium;
            BraviRel_Main.GameManager.OnMainUiActive += EndPodium;

            // Puts every racer back on the same starting line, x 0.
            var position = transform.localPosition;
            position.x = 0;
            transform.localPosition = position;

            ComputerSpeed = 30;

            m_computerDelay = 0;
            m_mindData = 0;
            m_isStart = false;
            m_isEnd = false;

            m_aniSpeed = 1f;
        }
        private void OnDisable()
        {
            if (playerType == RowingGameManager.RowingGamePlayerType.User)
            {
                CameraWalking.OnGetPlayerTransform -= UserTransform;
            }
            BraviRel_Main.GameManager.OnGameStart -= GameStartEvent;
            BraviRel.BraviRelThinkgearManager.OnThinkgearGoodEvent -= SetMindData;
            BraviRel_Main.GameManager.OnGameEnd -= GameEndEvent;
            RowingGameManager.OnGameEnd -= SetPodium;
            BraviRel_Main.GameManager.OnMainUiActive -= EndPodium;
            m_isStart = false;
            m_isEnd = false;
        }

        private Transform UserTransform()
        {
            return transform;
        }
        private void GameEndEvent()
        {
            m_isEnd = true;
        }
        private void SetPodium()
        {
            m_kayak.SetActive(false);
            // The racer is shown at double size on the podium. EndPodium restores scale 1 and the
            // kayak.
            transform.localScale = Vector3.one * 2;
            transform.position = m_podium.transform.position; // 포지션 이동
            transform.eulerAngles = m_podium.transform.eulerAngles; // 회전 이동
        }
        private void EndPodium(bool active)
        {
            m_kayak.SetActive(true);
            transform.localScale = Vector3.one;
            transform.position = m_runningPosition.transform.position;
            transform.eulerAngles = m_runningPosition.transform.eulerAngles;
        }
        private void GameStartEvent() // 게임 시작
        {
            m_isStart = true;

            m_animator.SetBool("Start", true);
        }
        /// <summary>
        /// Sets the threshold and gain. 0 gives 30 and 0.014, 1 gives 50 and 0.020, and any other
        /// value gives 70 and 0.033.
        /// </summary>
        public void SetDifficulty(int type) // 난이도 지정
        {
            if (type == 0) // 쉬움
            {
                m_N = 30;
                m_ff = m_fE;
            }
            else if (type == 1) // 보통
            {
                m_N = 50;
                m_ff = m_fN;
            }
            else // 어려움
            {
                m_N = 70;
                m_ff = m_fH;
            }
        }
        private void SetMindData(MindData.MindDataType mindData) // 마음의 온도 수치 지정
        {
            if (m_isEnd)
            {
                return;
            }

            // Found lazily on the parent the first time a reading arrives, so the racer must be a
            // direct child of the manager.
            if (m_rowingGameManager == null)
            {
                m_rowingGameManager = transform.parent.GetComponent<RowingGameManager>();
            }

            if (playerType.Equals(RowingGameManager.RowingGamePlayerType.User))
            {

                if (m_rowingGameManager.GetMentalCode == 0)
                {
                    m_mindData = mindData.Get_Attention();
                }
                else if (m_rowingGameManager.GetMentalCode == 1)
                {
                    m_mindData = mindData.Get_Meditation();
                }
                else
                {
                    // Truncated average. For example, attention 45 and meditation 60 give (105 ×
                    // 0.5) = 52.
                    m_mindData = (int)((mindData.Get_Attention() + 
                        mindData.Get_Meditation()) * 0.5f);
                }

                // Difficulty is read again on every reading, so a change to the manager's code
                // takes effect during the race.
                SetDifficulty(m_rowingGameManager.GetDifficultyCode);
            }
            else
            {
                // Adds the current frame's delta once per reading. The one-second threshold
                // therefore counts the frame times of frames in which readings arrived, not
                // wall-clock time.
                m_computerDelay += Time.deltaTime;

                if(m_computerDelay >= 1f)
                {
                    // The integer Range excludes its upper bound, so values run from 0 to 99.
                    ComputerSpeed = Random.Range(0, 100);
                    m_computerDelay = 0;
                }
            }
        }

        private void Update()
        {
            if (!m_isStart) // 게임 시작 이후만
            {
                return;
            }

            if (BraviRel_Main.GameManager.Instance.GetGameStop ||
                BraviRel_Main.GameManager.Instance.GetButtonStop) // 게임 정지
            {
                // Freezes the animation while paused. The speed comparison below puts m_aniSpeed
                // back once play resumes.
                m_animator.speed = 0;
                return;
            }

            if (m_isEnd)
            {
                // After the end, the speed falls by 1.5 per second. From 1.5 it reaches 0 in about
                // 1 second, and then Start is cleared.
                if (m_aniSpeed > 0)
                {
                    m_aniSpeed -= 1.5f * Time.deltaTime;
                    
                }
                if (m_aniSpeed <= 0)
                {
                    m_aniSpeed = 0;
                    m_animator.SetBool("Start", false);
                }
            }
            else
            {
                // While racing, the speed rises from 1 toward 1.5 at 0.5 per second, which takes
                // about 1 second.
                if (m_aniSpeed < 1.5f)
                {
                    m_aniSpeed += 0.5f * Time.deltaTime;
                }
                else
                {
                    m_aniSpeed = 1.5f;
                }
            }

            if (m_aniSpeed != m_animator.speed)
            {
                m_animator.speed = m_aniSpeed;
            }

            // Lateral movement stops at the end. The positions left here are the ones the manager
            // sorts for ranking.
            if (m_isEnd)
            {
                return;
            }
            if (playerType.Equals(RowingGameManager.RowingGamePlayerType.User))
            {
                // Example on easy with a reading of 80: (80 − 30) × 0.014 × 0.5 = 0.35. A reading
                // of 10 gives −0.14.
                var num = (m_mindData - m_N) * m_ff * m_speed;
                // At x 4 or beyond, forward pull is cancelled, and at −4 or below, backward pull
                // is cancelled. Pull back toward the middle is still allowed.
                if (transform.localPosition.x >=4)
                {
                    if(num > 0)
                    {
                        num = 0;
                    }            
                }
                else if (transform.localPosition.x <= -4f)
                {
                    if(num < 0)
                    {
                        num = 0;
                    }
                }
                var vector = transform.localPosition;

                if(num > 0)
                {
                    // Each frame covers the fraction deltaTime × num of the remaining gap to the
                    // target x 2. For example, at x 0 with num 0.35 and a delta of 0.02, the racer
                    // moves 0.014.
                    vector.x = 2;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vector, Time.deltaTime * num);
                }
                else if(num < 0)
                {
                    vector.x = -2;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vector, Time.deltaTime * System.Math.Abs(num));
                }
                else
                {
                    // num is 0 here, so Lerp with t 0 leaves the position unchanged.
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vector, Time.deltaTime * num);
                }
            }
            else
            {

                // Example: ComputerSpeed 99 gives 0.49 and 0 gives −0.5, so the computer's pull
                // stays within ±0.5.
                var num = (ComputerSpeed - 50) * 0.02f * m_speed;
                // Tighter bound for computers. The ±1.5 guard cancels further outward pull even
                // though the Lerp targets are ±4.
                if (transform.localPosition.x >= 1.5)
                {
                    if (num > 0)
                    {
                        num = 0;
                    }
                }
                else if (transform.localPosition.x <= -1.5f)
                {
                    if (num < 0)
                    {
                        num = 0;
                    }
                }

                var vector = transform.localPosition;
                if (num > 0)
                {
                    vector.x = 4;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vector, Time.deltaTime * num);
                }
                else if (num < 0)
                {
                    vector.x = -4;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vector, Time.deltaTime * System.Math.Abs(num));
                }
                else
                {
                    transform.localPosition = Vector3.Lerp(transform.localPosition, vector, Time.deltaTime * num);
                }
            }
        }
    }
}
