/*
 * Scrolls the rowing race backdrop and ranks the racers at the finish. After the global start
 * event, Update speeds the stadium up along local x, and the water and finish line along local z,
 * toward a cap, and does nothing while the game manager reports a stop. After the global end event
 * it shows the finish line, slows to zero, and then runs a single pass. That pass sorts the racers
 * by x, hands each its podium and raises the static OnGameEnd. Each racer then moves itself onto
 * the podium it was given. Enabling or disabling the manager resets all flags and speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraviRel_Game
{
    public class RowingGameManager : MonoBehaviour
    {

        public delegate void RowingGameEventHandler(); // 조정 게임 이벤트

        public enum RowingGamePlayerType
        {
            User = 0, //사용자
            Computer // 컴퓨터
        }

        /// <summary>
        /// Raised at most once per enable, and only after every racer's podium transform has been
        /// assigned. Subscribers such as RowingGamePlayer.SetPodium depend on that order.
        /// </summary>
        public static event RowingGameEventHandler OnGameEnd; // 정지

        [SerializeField]
        private GameObject m_stadium;
        [SerializeField]
        private GameObject m_water;
        [SerializeField]
        private GameObject m_line;

        [SerializeField]
        private int mentalCode;
        /// <summary>
        /// Racers read this in SetMindData. 0 selects attention, 1 selects meditation, and any
        /// other value selects the truncated average of the two.
        /// </summary>
        public int GetMentalCode //집중력 이미지 
        {
            get { return mentalCode; }
        }
        public int SetMentalCode //집중력 이미지 
        {
            set { mentalCode = value; }
        }

        [SerializeField]
        private int difficultyCode;
        /// <summary>
        /// Racers read this on every reading. 0 is easy, 1 is normal, and any other value counts as
        /// hard in RowingGamePlayer.SetDifficulty.
        /// </summary>
        public int GetDifficultyCode // 게임 난이도
        {
            get { return difficultyCode; }
        }

        public int SetDifficultyCode // 게임 난이도
        {
            set { difficultyCode = value; }
        }

        /// <summary>
        /// Start positions restored in OnEnable. m_stadiumVector is also where the stadium snaps
        /// back to in Update.
        /// </summary>
        private readonly Vector3 m_stadiumVector = new Vector3(0, -0.3f, 0.2f);
        private readonly Vector3 m_waterVector = new Vector3(2400, -0.3f, -1.1f);
        private readonly Vector3 m_lineVector = new Vector3(-0.0533f, -0.9663f, -2.2033f);

        /// <summary>
        /// Top scroll speed in local units per second. Acceleration stops here.
        /// </summary>
        private readonly float m_maxMoveSpeed = 10;

        private float m_stadiumMoveSpeed;

        private bool m_isStart = false; // 시작 했는가
        private bool m_isEnd = false; //끝났는가

        [SerializeField]
        private Transform m_podium_1, m_podium_2, m_podium_3;

        [SerializeField]
        private List<RowingGamePlayer> m_rowingGamePlayer = new List<RowingGamePlayer>();
        /// <summary>
        /// Hides the finish line and puts every scrolling object back at its start, so each enable
        /// begins a fresh race.
        /// </summary>
        private void OnEnable()
        {
            BraviRel_Main.GameManager.OnGameStart += GameStartEvent;
            BraviRel_Main.GameManager.OnGameEnd += DelegateGameEnd;
            m_line.gameObject.SetActive(false);
            m_isEnd = false;
            m_isStart = false;
            m_isOne = true;
            m_stadiumMoveSpeed = 0;
            m_line.transform.localPosition = m_lineVector;
            m_stadium.transform.localPosition = m_stadiumVector;
            m_water.transform.localPosition = m_waterVector;
        }
        private void OnDisable()
        {
            BraviRel_Main.GameManager.OnGameStart -= GameStartEvent;
            BraviRel_Main.GameManager.OnGameEnd -= DelegateGameEnd;
            m_isEnd = false;
            m_isStart = false;
            m_isOne = true;
            m_stadiumMoveSpeed = 0;
        }
        private void DelegateGameEnd() // 게임 끝났을 때
        {
            m_line.gameObject.SetActive(true);
            // Places the line ahead at z 3 so that it scrolls toward the racers while the backdrop
            // slows down.
            m_line.transform.localPosition = new Vector3(0, 1f, 3f);
            m_isEnd = true;
        }
        private void GameStartEvent() // 게임 시작 알림 
        {
            m_isStart = true;
        }
        /// <summary>
        /// Ensures the ranking and OnGameEnd block runs only once after the end. It is reset to
        /// true on enable and disable.
        /// </summary>
        private bool m_isOne = true;
        private void Update()
        {
            if (!m_isStart) // 게임 시작 이후만
            {
                return;
            }

            if (BraviRel_Main.GameManager.Instance.GetGameStop ||
                BraviRel_Main.GameManager.Instance.GetButtonStop)
            {
                return;
            }

            // Looping backdrop. Once the stadium passes x -60 it jumps back to its start position,
            // and this frame's movement is skipped.
            if (m_stadium.transform.localPosition.x < -60)
            {
                m_stadium.transform.localPosition = m_stadiumVector;
                return;
            }

            if (m_isEnd)
            {
                // Slows at 5 units per second per second. From the cap of 10 it takes about 2
                // seconds to reach zero.
                if (m_stadiumMoveSpeed > 0)
                {
                    m_stadiumMoveSpeed -= 5f * Time.deltaTime;
                }
                else
                {
                    if (m_isOne)
                    {
                        m_isOne = false;
                        // Ascending sort by x, so the racer furthest ahead sits at index 2 and
                        // gets first place. The list must hold at least three racers, or the
                        // indexing below throws.
                        m_rowingGamePlayer.Sort((a, b) => a.gameObject.transform.localPosition.x.CompareTo(b.gameObject.transform.localPosition.x));
                        m_rowingGamePlayer[2].SetPodiumTransform = m_podium_1;
                        m_rowingGamePlayer[1].SetPodiumTransform = m_podium_2;
                        m_rowingGamePlayer[0].SetPodiumTransform = m_podium_3;
                        if (OnGameEnd != null) // 게임 끝 이벤트
                        {
                            OnGameEnd();
                        }
                    }
                    // Clears any negative value left by the last deceleration step so that the
                    // backdrop stops completely.
                    m_stadiumMoveSpeed = 0;
                
                }
            }
            else
            {
                if (m_stadiumMoveSpeed < m_maxMoveSpeed)
                {
                    // Speeds up at 3 units per second per second. From 0 it takes about 3.3
                    // seconds to reach the cap of 10.
                    m_stadiumMoveSpeed += 3f * Time.deltaTime;
                }
                else
                {
                    m_stadiumMoveSpeed = m_maxMoveSpeed;
                }
            }
            // 게임 진행 되는 배경
            m_stadium.transform.Translate(Vector3.left * (m_stadiumMoveSpeed *Time.deltaTime));
            // Translate works in each object's own space, so the water and line move along -z
            // while the stadium moves along -x.
            m_water.transform.Translate(Vector3.back * (m_stadiumMoveSpeed * Time.deltaTime));
            m_line.transform.Translate(Vector3.back * (m_stadiumMoveSpeed * Time.deltaTime));
        }
    }
}
