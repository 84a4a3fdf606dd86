/*
 * Moves a swimmer sideways in its lane during a race. The user swimmer follows headset mind data
 * and a computer opponent follows random values. OnEnable resets position, animation and state and
 * subscribes to game start, game end, podium and headset events, and OnDisable removes the same
 * handlers. Headset events feed SetMindData, which stores the user's value and difficulty or
 * rerolls the computer's value. Update turns that value into a lerp toward x = 2 or x = -2 while
 * ramping the animator speed, and the end and podium events stop movement and move the swimmer
 * between podium and running transforms.
 */
using System;
using UnityEngine;

namespace BraviRel_Game
{
    public class SwimmingGamePlayer : MonoBehaviour
    {
        public SwimmingGameManager.SwimmingGamePlayerType playerType;

        private SwimmingGameManager m_swimmingGameManager;

        /// <summary>
        /// Shared scale for user and computer movement; it halves every computed speed.
        /// </summary>
        private float m_speed = 0.5f;

        [SerializeField]
        private Animator m_animator;

        /// <summary>
        /// Baseline the mind value must exceed to swim toward +x. SetDifficulty sets it to 30, 50
        /// or 70.
        /// </summary>
        private int m_N = 30;
        // Sensitivity: 높을수록 민감, 낮을수록 덜 민감. (초급 0.014) (중급 0.02) (고급 0.033)
        private float m_ff;
        private float m_fE = 0.014f;
        private float m_fN = 0.02f;
        private float m_fH = 0.033f;

        public int m_mindData;

        /// <summary>
        /// Computer value centered on 50. The starting 30 gives (30 − 50) × 0.02 × 0.5 = -0.2, so
        /// the opponent drifts toward -x until the first reroll.
        /// </summary>
        private int ComputerSpeed = 30;
        private float m_computerDelay;

        private bool m_isStart;

        private bool m_isEnd;

        private float m_aniSpeed = 1f;

        [SerializeField]
        private Transform m_podium;
        [SerializeField]
        private Transform m_runningPosition;
        [SerializeField]
        private Transform m_aniTransform;

        /// <summary>
        /// Write-only setter for the transform that SetPodium copies when the swimming game ends.
        /// </summary>
        public Transform SetPodiumTransform { set { m_podium = value; } }

        private void OnEnable()
        {
            if (playerType == SwimmingGameManager.SwimmingGamePlayerType.User)
            {
                // Only the user swimmer answers the camera's lookup for the player transform.
                CameraWalking.OnGetPlayerTransform += UserTransform;
            }

            BraviRel_Main.GameManager.OnGameStart += GameStartEvent;
            BraviRel.BraviRelThinkgearManager.OnThinkgearGoodEvent += SetMindData;

            BraviRel_Main.GameManager.OnGameEnd += GameEndEvent;
            SwimmingGameManager.OnGameEnd += SetPodium;

            BraviRel_Main.GameManager.OnMainUiActive += EndPodium;

            // Rebinding the animator and zeroing the animated child and local x puts a reused
            // swimmer back at lane center with its animation restarted.
            GetComponent<Animator>().Rebind();
            m_aniTransform.transform.localPosition = Vector3.zero;
            m_aniTransform.transform.localEulerAngles = Vector3.zero;
            Vector3 newLocalPosition = transform.localPosition;
            newLocalPosition.x = 0f;
            transform.localPosition = newLocalPosition;


            ComputerSpeed = 30;
            m_computerDelay = 0f;
            m_mindData = 0;

            m_isStart = false;
            m_isEnd = false;

            m_aniSpeed = 1f;

        }

        private void OnDisable()
        {
            if (playerType == SwimmingGameManager.SwimmingGamePlayerType.User)
            {
                CameraWalking.OnGetPlayerTransform -= UserTransform;
            }

            BraviRel_Main.GameManager.OnGameStart -= GameStartEvent;
            BraviRel.BraviRelThinkgearManager.OnThinkgearGoodEvent -= SetMindData;

            BraviRel_Main.GameManager.OnGameEnd -= GameEndEvent;
            SwimmingGameManager.OnGameEnd -= SetPodium;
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
            GetComponent<Animator>().SetBool("Start", false);
        }

        private void SetPodium()
        {
            transform.position = m_podium.transform.position;
            transform.eulerAngles = m_podium.transform.eulerAngles;
        }
        /// <summary>
        /// Returns the swimmer to the running transform's world position and rotation when the main
        /// UI event fires.
        /// </summary>
        private void EndPodium(bool active)
        {
            transform.position = m_runningPosition.transform.position;
            transform.eulerAngles = m_runningPosition.transform.eulerAngles;
        }

        private void GameStartEvent()
        {
            m_isStart = true;
            GetComponent<Animator>().SetBool("Start", true);
            m_animator.SetBool("is_moving", true);
        }

        public void SetDifficulty(int type)
        {
            if (type == 0)
            {
                m_N = 30;
                m_ff = m_fE;
            }
            else if (type == 1)
            {
                m_N = 50;
                m_ff = m_fN;
            }
            else
            {
                m_N = 70;
                m_ff = m_fH;
            }
        }

        /// <summary>
        /// Ignored once the race has ended. The manager is fetched from the parent on the first
        /// call, so the swimmer must sit directly under a SwimmingGameManager.
        /// </summary>
        private void SetMindData(MindData.MindDataType mindData)
        {
            if (m_isEnd == true)
            {
                return;
            }

            if (m_swimmingGameManager == null)
            {
                m_swimmingGameManager = transform.parent.GetComponent<SwimmingGameManager>();
            }

            if (playerType.Equals(SwimmingGameManager.SwimmingGamePlayerType.User))
            {
                if (m_swimmingGameManager.GetMentalCode == 0)
                {
                    m_mindData = mindData.Get_Attention();
                }
                else if (m_swimmingGameManager.GetMentalCode == 1)
                {
                    m_mindData = mindData.Get_Meditation();
                }
                else
                {
                    // Mental codes other than 0 and 1 use the truncated average. For example,
                    // attention 60 and meditation 41 give 101 × 0.5 = 50.5, stored as 50.
                    m_mindData = (int)((mindData.Get_Attention() + mindData.Get_Meditation()) * 0.5f);
                }

                SetDifficulty(m_swimmingGameManager.GetDifficultyCode);
            }
            else
            {
                // Each headset event adds the current frame's deltaTime. The reroll therefore
                // happens once the sum of those deltas reaches 1, not after one second of wall
                // time.
                m_computerDelay += Time.deltaTime;
                if (m_computerDelay >= 1f)
                {
                    // Integer Random.Range excludes its upper bound, so the value is 0 to 99.
                    ComputerSpeed = UnityEngine.Random.Range(0, 100);
                    m_computerDelay = 0f;
                }
            }
        }

        private void Update()
        {
            if (m_isStart == false)
            {
                return;
            }

            // While paused, the animator freezes and no movement happens. m_aniSpeed keeps its
            // value, so the ramp resumes where it stopped.
            if (BraviRel_Main.GameManager.Instance.GetGameStop || BraviRel_Main.GameManager.Instance.GetButtonStop)
            {
                m_animator.speed = 0f;
                return;
            }

            // After the end, speed falls by 1.5 per second until it is below 1, which takes about
            // 0.67 s from 2, and then is_moving is cleared. During the race it rises by 0.5 per
            // second from 1 and is held at 2, which takes about 2 s.
            if (m_isEnd == true)
            {
                if (m_aniSpeed > 1f)
                {
                    m_aniSpeed -= 1.5f * Time.deltaTime;
                }
                if (m_aniSpeed < 1f)
                {
                    m_animator.SetBool("is_moving", false);
                }
            }
            else
            {
                if (m_aniSpeed < 2f)
                {
                    m_aniSpeed += 0.5f * Time.deltaTime;
                }
                else
                {
                    m_aniSpeed = 2f;
                }
            }

            m_animator.speed = m_aniSpeed;


            // Movement stops at game end even though the animation above keeps winding down.
            if (m_isEnd == true)
            {
                return;
            }

            if (playerType.Equals(SwimmingGameManager.SwimmingGamePlayerType.User))
            {
                // Example on easy (N 30, ff 0.014): a mind value of 80 gives (80 − 30) × 0.014 ×
                // 0.5 = 0.35, and 10 gives -0.14, steering toward -x.
                float speed = (m_mindData - m_N) * m_ff * m_speed;

                // At either wall only motion further outward is cut, so the swimmer can still turn
                // back toward the center.
                if (transform.localPosition.x >= 2f)
                {
                    if (speed > 0f)
                    {
                        speed = 0f;
                    }
                }
                else if (transform.localPosition.x <= -2f)
                {
                    if (speed < 0f)
                    {
                        speed = 0f;
                    }
                }

                Vector3 newPosition = transform.localPosition;

                // Each frame the lerp toward the wall, with t = deltaTime × |speed|, closes a
                // fraction of the remaining gap, so the approach slows near ±2. With speed 0, t is
                // 0 and the position stays unchanged.
                if (speed > 0f)
                {
                    newPosition.x = 2f;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * speed);
                }
                else if (speed < 0f)
                {
                    newPosition.x = -2f;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * Math.Abs(speed));
                }
                else
                {
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * speed);
                }
            }
            else
            {
                float speed = (ComputerSpeed - 50) * 0.02f * m_speed;

                // The opponent's outward motion is cut at ±1.5 while it still aims at ±2. It can
                // pass 1.5 only by the last frame's step before stopping.
                if (transform.localPosition.x >= 1.5f)
                {
                    if (speed > 0f)
                    {
                        speed = 0f;
                    }
                }
                else if (transform.localPosition.x <= -1.5f)
                {
                    if (speed < 0f)
                    {
                        speed = 0f;
                    }
                }

                Vector3 newPosition = transform.localPosition;

                if (speed > 0f)
                {
                    newPosition.x = 2f;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * speed);
                }
                else if (speed < 0f)
                {
                    newPosition.x = -2f;
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * Math.Abs(speed));
                }
                else
                {
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * speed);
                }
            }

        }
    }

}

/// <summary>
/// Lets the camera find this object's transform while it is enabled, by registering with
/// CameraWalking.OnGetTransform.
/// </summary>
public class Target : MonoBehaviour
{
    private void OnEnable()
    {
        CameraWalking.OnGetTransform += MyTransform;
    }

    private void OnDisable()
    {
        CameraWalking.OnGetTransform -= MyTransform;
    }

    private Transform MyTransform()
    {
        return transform;
    }
}
