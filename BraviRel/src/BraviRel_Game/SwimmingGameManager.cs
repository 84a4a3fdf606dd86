/*
 * Drives a race scene by scrolling a looping stadium and a lane line while the game runs, then
 * brings them to a halt and ranks the racers. GameManager's start event enables movement and its
 * end event switches to braking. Update ramps the scroll speed up to a cap, or down to zero after
 * the end. At zero, the players are ordered by x, given podium transforms, and this class's own
 * OnGameEnd is raised. Enabling or disabling resets the flags and speed, and enabling also returns
 * both objects to their start positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraviRel_Game
{
    public class SwimmingGameManager : MonoBehaviour
	{
		public enum SwimmingGamePlayerType
        {
            User,
            Computer
        }

        public delegate void SwimmingGameEventHandler();

        /// <summary>
        /// Raised after the podiums are assigned, not when GameManager's end event arrives; the two
        /// events are separate.
        /// </summary>
        public static event SwimmingGameEventHandler OnGameEnd;

        [SerializeField] private GameObject m_stadium;
        [SerializeField] private GameObject m_line;

        // MentalCode, DifficultyCode.
        [SerializeField] private int mentalCode;
        public int GetMentalCode
        {
            get
            {
                return this.mentalCode;
            }
        }
        public int SetMentalCode
        {
            set
            {
                this.mentalCode = value;
            }
        }

        [SerializeField] private int difficultyCode;
        public int GetDifficultyCode
        {
            get
            {
                return this.difficultyCode;
            }
        }
        public int SetDifficultyCode
        {
            set
            {
                this.difficultyCode = value;
            }
        }

        /// <summary>
        /// Start positions restored on enable; the stadium also jumps back to m_stadiumVector
        /// whenever it scrolls past x = -60.
        /// </summary>
        private readonly Vector3 m_stadiumVector = new Vector3(0.0f, -0.3f, 0.2f);
        private readonly Vector3 m_lineVector    = new Vector3(-0.0533f, -0.9663f, -2.2033f);

        private float m_stadiumMoveSpeed = 0.0f;
        private readonly float m_maxMoveSpeed = 5.0f;
        private bool m_isStart;
        private bool m_isEnd;

        [SerializeField] private List<SwimmingGamePlayer> m_swimmingGamePlayer = new List<SwimmingGamePlayer>();

        [SerializeField] private Transform m_podium_1;
        [SerializeField] private Transform m_podium_2;
        [SerializeField] private Transform m_podium_3;

        /// <summary>
        /// Guards the one-time ranking step and is reset on enable and disable.
        /// </summary>
        private bool m_isOne = true;

        private void OnEnable()
        {
            BraviRel_Main.GameManager.OnGameStart += GameStartEvent;
            BraviRel_Main.GameManager.OnGameEnd += DelegateGameEnd;

            m_isEnd = false;
            m_isStart = false;

            m_isOne = true;

            m_stadiumMoveSpeed = 0.0f;

            m_line.transform.localPosition = m_lineVector;

            m_stadium.transform.localPosition = m_stadiumVector;
        }

        private void OnDisable()
        {
            BraviRel_Main.GameManager.OnGameStart -= GameStartEvent;
            BraviRel_Main.GameManager.OnGameEnd -= DelegateGameEnd;

            m_isEnd = false;
            m_isStart = false;

            m_isOne = true;

            m_stadiumMoveSpeed = 0.0f;
        }

        private void DelegateGameEnd()
        {
            // The line is moved to a fixed end position as soon as the race is over, before
            // braking starts.
            m_line.transform.localPosition = new Vector3(0.0f, 1.0f, 4.5f);

            m_isEnd = true;
        }

        private void GameStartEvent()
        {
            m_isStart = true;
        }

        private void Update()
        {
            // Nothing moves until GameManager's start event arrives, and movement pauses while the
            // manager reports a stop or a button stop.
            if (!m_isStart)
            {
                return;
            }

            if (BraviRel_Main.GameManager.Instance.GetGameStop)
            {
                return;
            }

            if (BraviRel_Main.GameManager.Instance.GetButtonStop)
            {
                return;
            }

            // Past -60 the stadium is put back at its start, and that frame skips braking,
            // acceleration and translation.
            if (m_stadium.transform.localPosition.x < -60.0f)
            {
                m_stadium.transform.localPosition = m_stadiumVector;

                return;
            }

            if (m_isEnd)
            {
                if (m_stadiumMoveSpeed > 0)
                {
                    // Braking runs at 5 units per second, so from the full speed of 5 the scroll
                    // stops in about one second.
                    m_stadiumMoveSpeed -= m_maxMoveSpeed * Time.deltaTime;
                }
                else
                {
                    // Podium assignment and OnGameEnd run once per enable.
                    if (m_isOne)
                    {
                        m_isOne = false;

                        // Sorted by ascending local x, so the last entry has the greatest x and
                        // gets the first podium. The list needs at least three players, and any
                        // beyond three get no podium here.
                        m_swimmingGamePlayer.Sort((first, second) => 
                        { 
                            Vector3 pos = first.gameObject.transform.localPosition;
                            return pos.x.CompareTo(second.gameObject.transform.localPosition.x);
                        });

                        m_swimmingGamePlayer[2].SetPodiumTransform = m_podium_1;
                        m_swimmingGamePlayer[1].SetPodiumTransform = m_podium_2;
                        m_swimmingGamePlayer[0].SetPodiumTransform = m_podium_3;

                        if (OnGameEnd != null)
                        {
                            OnGameEnd();
                        }
                    }

                    // Clamping to zero stops any further translation in later frames.
                    m_stadiumMoveSpeed = 0.0f;
                }
            }
            else
            {
                if (m_stadiumMoveSpeed < m_maxMoveSpeed)
                {
                    // Acceleration is 3 units per second, so reaching the cap of 5 from rest takes
                    // about 1.7 seconds; the frame after passing it clamps to exactly 5.
                    m_stadiumMoveSpeed += 3.0f * Time.deltaTime;
                }
                else
                {
                    m_stadiumMoveSpeed = m_maxMoveSpeed;
                }
            }

            // Translate uses each object's own axes, moving the stadium left and the line back by
            // the same distance each frame.
            m_stadium.transform.Translate(Vector3.left * m_stadiumMoveSpeed * Time.deltaTime);
            m_line.transform.Translate(Vector3.back * m_stadiumMoveSpeed * Time.deltaTime);
        }
    }
}
