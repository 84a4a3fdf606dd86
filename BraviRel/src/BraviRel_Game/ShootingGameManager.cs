/*
 * Runs one round of a disc-tapping game. OnEnable resets the counters, picks one of six disc kinds
 * as the one to hit, and builds 120-step sequences of disc kind, spawn point and destination.
 * After the GameManager start event sets m_isGameStart, Update launches one disc every m_timeCount
 * seconds by walking those sequences with m_procedure. ShootingGame_Target events raise or lower
 * the score through TargetTouch and TargetMiss, and the end-popup event calls EndShootingGame,
 * which fills the rating UI and copies the results into GameManager's score object. The difficulty
 * code must be set before the object is enabled, because OnEnable reads it for the spawn interval.
 */
using BraviRel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Game
{
	/// <summary>
	/// Runs the shooting round: spawns discs on a timer from pre-shuffled sequences, scores taps on
	/// the chosen disc and writes results to the shared score object.
	/// </summary>
	public class ShootingGameManager : MonoBehaviour
	{
        [SerializeField] private GameObject m_startUI;
        [SerializeField] private GameObject m_endUI;

        // Time Count.
        private float m_timeCount;
        /// <summary>
        /// Frame time gathered since the last spawn. It is set back to zero on each spawn and on
        /// enable.
        /// </summary>
        private float m_timeCheck;

        // Proceduer.
        private int m_procedure;

        // Player Object Click Number.
        private int m_targetNum;

        // Bool.
        private bool m_isGameStart;
        /// <summary>
        /// Set by ButtonClick. GameManager reads it through the OnGamePopupButtonClick delegate,
        /// and it stays true until the next enable.
        /// </summary>
        private bool m_isButtonClick;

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

        /// <summary>
        /// Codes 0 and 1 each pick their own interval and speed range. Any other value, negatives
        /// included, takes the fastest branch.
        /// </summary>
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

        // Score.
        private int m_score;
        /// <summary>
        /// Counts discs of the chosen kind that got away untouched, kept apart from wrong taps in
        /// m_wrongAnswerNumberTimes.
        /// </summary>
        private int m_missNum;
        /// <summary>
        /// Spawn and destination points, indexed by m_direction and m_target values 0-5, so at
        /// least six entries are needed.
        /// </summary>
        [SerializeField] private List<GameObject> m_targetObj = new List<GameObject>();
        /// <summary>
        /// Explosion pool. TargetTouch uses the first inactive entry, and when all are active no
        /// explosion is shown.
        /// </summary>
        [SerializeField] private List<GameObject> m_explosionObj = new List<GameObject>();
        /// <summary>
        /// Disc kind per step, 0-5. Update uses it to index m_discusObj directly for the first copy
        /// and with +6 for the second.
        /// </summary>
        private List<int> m_discus = new List<int>();
        /// <summary>
        /// Spawn point per step, 0-5, indexing m_targetObj.
        /// </summary>
        private List<int> m_direction = new List<int>();
        /// <summary>
        /// Destination point per step, indexing m_targetObj and drawn from the opposite half to the
        /// matching m_direction entry.
        /// </summary>
        private List<int> m_target = new List<int>();
        /// <summary>
        /// Compared by name in Update, TargetTouch and TargetMiss. The +6 copy must share its first
        /// copy's name for Update to raise it.
        /// </summary>
        private string m_discusName = string.Empty;
        #region 점수 Start UI

        /// <summary>
        /// Five star images, switched on from the left by EndShootingGame.
        /// </summary>
        [SerializeField] private List<Image> m_starRating = new List<Image>();
        [SerializeField] private List<Text> m_ratingText = new List<Text>();
        [SerializeField] private List<Sprite> m_faceSprite = new List<Sprite>();
        [SerializeField] private Image m_faceIcon;
        [SerializeField] private Text m_scoreText;

        /// <summary>
        /// Correct taps. Reported as the shooting game's good count.
        /// </summary>
        private int m_answerNumberTimes;
        /// <summary>
        /// Taps on any disc other than the chosen kind.
        /// </summary>
        private int m_wrongAnswerNumberTimes;

        #endregion

        /// <summary>
        /// Two copies of each disc kind, so two discs of the same kind can be in flight at once.
        /// </summary>
        [SerializeField] private List<ShootingGame_Target> m_discusObj = new List<ShootingGame_Target>();

        private void OnEnable()
        {
            m_isButtonClick = false;
            m_isGameStart = false;

            // These are static events, so OnDisable must remove each of them or a disabled manager
            // would still receive calls.
            BraviRel_Main.GameManager.OnGameStart += DelegateGameStart;
            BraviRel_Main.GameManager.OnGameEnd += DelegateGameEnd;
            BraviRel_Main.GameManager.OnGameEndPopup += EndShootingGame;

            // GameManager polls this manager's button state through the IsButtonClick delegate.
            BraviRel_Main.GameManager.OnGamePopupButtonClick += IsButtonClick;

            // Shooting Target Event
            ShootingGame_Target.OnTargetTouch += TargetTouch;
            // Misses are reported separately from touches, so a disc that flies off untouched can
            // still cost points.
            ShootingGame_Target.OnTargetMiss += TargetMiss;

            // 게임 종료 UI
            m_endUI.SetActive(false);

            // 초기화
            // Score.
            m_missNum = 0;

            // Both tap counters start from zero on each enable, so the end report covers one round
            // only.
            m_answerNumberTimes = 0;
            m_wrongAnswerNumberTimes = 0;

            m_procedure = 0;
            m_timeCheck = 0.0f;
            m_score = 0;
            // Refreshes the shown score at once so the previous round's value is not left on
            // screen.
            m_scoreText.text = m_score.ToString();

            // Random Target.
            m_targetNum = Random.Range(0, 6);
            // Integer Random.Range excludes 6, so one of the first six discs is chosen.
            Debug.Log("m_targetNum : " + m_targetNum);

            // Target Name.
            ShootingGame_StartUI.OnTargetNum += GetTargetNum;
            // m_discusObj is expected to hold at least 12 entries: indices 0-5 and a second copy
            // of each kind at 6-11.
            m_discusName = m_discusObj[m_targetNum].gameObject.transform.name;

            // 원판 이미지 셋팅, 스타트 UI On, 사운드.
            m_startUI.SetActive(true);

            // Time Count.
            if (this.GetDifficultyCode == 0)
            {
                // Seconds between spawns: 1, 0.5 or 0.25 by difficulty.
                m_timeCount = 1.0f;
            }
            else if (this.GetDifficultyCode == 1)
            {
                m_timeCount = 0.5f;
            }
            else
            {
                m_timeCount = 0.25f;
            }

            // The lists persist across disable and enable. Without clearing, they would grow by
            // 120 each time, and Update, which reads only indices below 120, would keep replaying
            // the first round's order.
            m_discus.Clear();
            m_direction.Clear();
            m_target.Clear();

            // Twenty shuffles of six give 120 entries, matching the wrap at 120 in Update;
            // changing either count desyncs the indexing.
            for (int i = 0; i < 20; i++)
            {
                // Each call appends one shuffled block of six, so every kind appears once in each
                // group of six spawns.
                OrderDiscus();
            }

            for (int i = 0; i < 20; i++)
            {
                // Spawn points are shuffled in blocks of six the same way, independently of the
                // kinds.
                OrderDirection();
            }

            // One target per direction entry, so m_target has the same length as m_direction.
            for (int i = 0; i < m_direction.Count; i++)
            {
                // The destination depends on the spawn point, so this loop must run after
                // m_direction is filled.
                OrderTarget(m_direction[i]);
            }
        }

        /// <summary>
        /// Mirrors every subscription made in OnEnable.
        /// </summary>
        private void OnDisable()
        {
            BraviRel_Main.GameManager.OnGameStart -= DelegateGameStart;
            BraviRel_Main.GameManager.OnGameEnd -= DelegateGameEnd;
            BraviRel_Main.GameManager.OnGameEndPopup -= EndShootingGame;

            ShootingGame_Target.OnTargetTouch -= TargetTouch;
            ShootingGame_Target.OnTargetMiss -= TargetMiss;

            BraviRel_Main.GameManager.OnGamePopupButtonClick -= IsButtonClick;

            // Unsubscribes OnTargetNum here although it is subscribed in OnEnable, keeping the
            // pair balanced across re-enables.
            ShootingGame_StartUI.OnTargetNum -= GetTargetNum;

            // 게임 시작 UI
            m_startUI.SetActive(false);
        }

        /// <summary>
        /// Spawning in Update waits until this start event has fired.
        /// </summary>
        private void DelegateGameStart()
        {
            m_isGameStart = true;
        }

        /// <summary>
        /// Stops further spawns. Discs already in flight are left active.
        /// </summary>
        private void DelegateGameEnd()
        {
            m_isGameStart = false;
        }

        /// <summary>
        /// Returned to GameManager by the popup-button delegate.
        /// </summary>
        private bool IsButtonClick()
        {
            return m_isButtonClick;
        }

        /// <summary>
        /// Supplies the chosen disc index to the start UI through its OnTargetNum delegate.
        /// </summary>
        private int GetTargetNum()
        {
            return m_targetNum;
        }

        /// <summary>
        /// Spawns at most one disc per frame, even when a long frame spans several intervals.
        /// </summary>
        private void Update()
        {
            // Returning before m_timeCheck grows means a pause does not build up time toward the
            // next spawn.
            if (BraviRel_Main.GameManager.Instance.GetGameStop)
            {
                return;
            }

            if (BraviRel_Main.GameManager.Instance.GetButtonStop)
            {
                return;
            }

            if(!m_isGameStart)
            {
                return;
            }

            // Frame time is added only while the round is running.
            m_timeCheck += Time.deltaTime;

            if (m_timeCount <= m_timeCheck)
            {
                // 오브젝트 비활성화 되어 있으면 활성화 시켜주기
                if (m_discusObj[m_discus[m_procedure] + 6].gameObject.activeSelf == false)
                {
                    // Only the chosen kind is raised, so it draws above the other discs.
                    if(m_discusName.Equals(m_discusObj[m_discus[m_procedure] + 6].transform.name))
                    {
                        // The disc that must be hit is drawn on top of its siblings so others
                        // cannot cover it.
                        m_discusObj[m_discus[m_procedure] + 6].transform.SetAsLastSibling();
                    }

                    // The disc starts at the spawn point and is sent toward the destination.
                    // OrderTarget keeps these two points in opposite halves of the six.
                    m_discusObj[m_discus[m_procedure] + 6].transform.localPosition = m_targetObj[m_direction[m_procedure]].transform.localPosition;
                    // SetTargetObject and SetSpeed are applied before SetActive, so the disc
                    // starts with its new route and speed.
                    m_discusObj[m_discus[m_procedure] + 6].SetTargetObject = m_targetObj[m_target[m_procedure]];
                    if (this.GetDifficultyCode == 0)
                    {
                        // Random.Range with ints excludes the upper bound, so speeds are 600-749
                        // here.
                        m_discusObj[m_discus[m_procedure] + 6].SetSpeed = Random.Range(600, 750);
                    }
                    else if (this.GetDifficultyCode == 1)
                    {
                        m_discusObj[m_discus[m_procedure] + 6].SetSpeed = Random.Range(650, 800);
                    }
                    else
                    {
                        // Top difficulty uses 800-1000 for the second copy but 750-900 for the
                        // first.
                        m_discusObj[m_discus[m_procedure] + 6].SetSpeed = Random.Range(800, 1000);
                    }

                    // Activating the disc launches it.
                    m_discusObj[m_discus[m_procedure] + 6].gameObject.SetActive(true);
                }
                else
                {
                    // Reached only when the +6 copy is already in flight. If this first copy is
                    // busy too, nothing spawns this step, but m_procedure still advances and the
                    // step is skipped.
                    if (m_discusObj[m_discus[m_procedure]].gameObject.activeSelf == false)
                    {
                        if (m_discusName.Equals(m_discusObj[m_discus[m_procedure]].transform.name))
                        {
                            m_discusObj[m_discus[m_procedure]].transform.SetAsLastSibling();
                        }

                        // Same setup as the second copy, applied to the first copy.
                        m_discusObj[m_discus[m_procedure]].transform.localPosition = m_targetObj[m_direction[m_procedure]].transform.localPosition;
                        m_discusObj[m_discus[m_procedure]].SetTargetObject = m_targetObj[m_target[m_procedure]];

                        if (this.GetDifficultyCode == 0)
                        {
                            m_discusObj[m_discus[m_procedure]].SetSpeed = Random.Range(600, 750);
                        }
                        else if (this.GetDifficultyCode == 1)
                        {
                            m_discusObj[m_discus[m_procedure]].SetSpeed = Random.Range(650, 800);
                        }
                        else
                        {
                            // Top difficulty uses 750-899 here.
                            m_discusObj[m_discus[m_procedure]].SetSpeed = Random.Range(750, 900);
                        }

                        m_discusObj[m_discus[m_procedure]].gameObject.SetActive(true);
                    }
                }

                // Reset to zero instead of subtracting the interval, so any overshoot is dropped.
                // With a 0.25 interval and 0.27 gathered, the next spawn is timed from zero.
                m_timeCheck = 0.0f;

                // Advances even when no disc was spawned, keeping all three sequences aligned by
                // index.
                m_procedure++;

                // Sequences repeat from the start after 120 spawns.
                if (m_procedure >= 120)
                {
                    m_procedure = 0;
                }
            }
        }

        /// <summary>
        /// Appends one random order of the six disc kinds to m_discus.
        /// </summary>
        private void OrderDiscus()
        {
            // 원판 섞기
            int count = 6;
            // Starts from 0,1,2,3,4,5 before shuffling.
            int[] array = Enumerable.Range(0, count).ToArray();

            for (int i = 0; i < count; i++)
            {
                // Fisher-Yates shuffle: each of the six indices appears exactly once per block.
                int randomIndex = Random.Range(i, count);
                // Swap: position i takes a value drawn from the unshuffled range i to 5.
                int temp = array[randomIndex];
                array[randomIndex] = array[i];
                array[i] = temp;
            }

            for (int i = 0; i < count; i++)
            {
                // Appended in shuffled order after any earlier blocks.
                m_discus.Add(array[i]);
            }
        }

        /// <summary>
        /// Same block shuffle, applied to the spawn points in m_direction.
        /// </summary>
        private void OrderDirection()
        {
            // 방향 셋팅
            int count = 6;
            int[] array = Enumerable.Range(0, count).ToArray();

            for (int i = 0; i < count; i++)
            {
                int randomIndex = Random.Range(i, count);
                int temp = array[randomIndex];
                array[randomIndex] = array[i];
                array[i] = temp;
            }

            for (int i = 0; i < count; i++)
            {
                m_direction.Add(array[i]);
            }
        }

        /// <summary>
        /// Spawn points 0-2 get destinations 3-5, and 3-5 get 0-2. For example, direction 1 draws
        /// Random.Range(3, 6), giving 3, 4 or 5.
        /// </summary>
        private void OrderTarget(int directionNum)
        {
            // 방향에 따른 타겟 셋팅
            if (directionNum <= 2)
            {
                m_target.Add(Random.Range(3, 6));
            }
            else
            {
                m_target.Add(Random.Range(0, 3));
            }
        }

        /// <summary>
        /// Every tap plays the explosion sound and shows an explosion, whether it hit the chosen
        /// kind or not.
        /// </summary>
        private void TargetTouch(string targetName, Vector3 pos)
        {
            // Sound Setting
            SoundManager.Instance.SetShootingGameExplosion();

            // Score.
            if (m_discusName.Equals(targetName))
            {
                SoundManager.Instance.SetShootingGame(SoundManager.ShootingGame.ScoreUp);
                // From a score of 95, a correct tap makes 105, which is clamped to 100.
                m_score += 10;

                m_answerNumberTimes += 1;

                // Score is kept within 0-100: +10 per correct tap, -5 per wrong tap or missed
                // correct disc.
                if (m_score > 100)
                {
                    m_score = 100;
                }
            }
            else
            {
                SoundManager.Instance.SetShootingGame(SoundManager.ShootingGame.ScoreDown);
                // From a score of 3, a wrong tap makes -2, which is clamped to 0.
                m_score -= 5;

                m_wrongAnswerNumberTimes += 1;

                if (m_score < 0)
                {
                    m_score = 0;
                }
            }

            // EX Explosion
            for (int i = 0; i < m_explosionObj.Count; i++)
            {
                // Takes the first idle explosion and places it where the tap happened.
                if(!m_explosionObj[i].activeSelf)
                {
                    m_explosionObj[i].transform.localPosition = pos;
                    m_explosionObj[i].SetActive(true);
                    break;
                }
            }

            // Score.
            m_scoreText.text = m_score.ToString();
        }

        /// <summary>
        /// Only an escaped disc of the chosen kind costs points. Other discs that escape only
        /// refresh the text.
        /// </summary>
        private void TargetMiss(string targetName, Vector3 pos)
        {
            // Score.
            if (m_discusName.Equals(targetName))
            {
                m_missNum += 1;
                SoundManager.Instance.SetShootingGame(SoundManager.ShootingGame.ScoreDown);
                m_score -= 5;

                if (m_score < 0)
                {
                    m_score = 0;
                }
            }

            // Score.
            m_scoreText.text = m_score.ToString();
        }

        /// <summary>
        /// Called through the end-popup event. It shows the results and writes them to
        /// GameManager's score object.
        /// </summary>
        private void EndShootingGame()
        {
            // Star Rating disable.
            for (int i = 0; i < m_starRating.Count; i++)
            {
                // Hides all stars first so none carry over from an earlier result.
                m_starRating[i].enabled = false;
            }

            // set Star Rating & Face Icon.
            int inUseRating = 0;
            // Star bands: above 80 gives 5, above 60 gives 4, above 40 gives 3, above 20 gives 2,
            // otherwise 1. m_starRating needs five entries and m_faceSprite three.
            if (m_score > 80)
            {
                // For example, a score of 80 fails this test and falls to the next band: four
                // stars with face sprite 2.
                inUseRating = 5;
                m_faceIcon.sprite = m_faceSprite[2];
            }
            else if (m_score > 60)
            {
                inUseRating = 4;
                m_faceIcon.sprite = m_faceSprite[2];
            }
            else if (m_score > 40)
            {
                inUseRating = 3;
                m_faceIcon.sprite = m_faceSprite[1];
            }
            else if (m_score > 20)
            {
                inUseRating = 2;
                m_faceIcon.sprite = m_faceSprite[1];
            }
            else
            {
                inUseRating = 1;
                m_faceIcon.sprite = m_faceSprite[0];
            }

            // Switches on the first inUseRating images, from index 0 upward.
            for (int i = 0; i < inUseRating; i++)
            {
                m_starRating[i].enabled = true;
            }

            // Text.
            m_ratingText[0].text = m_score.ToString();

            // m_ratingText needs four entries: score, correct taps, misses and wrong taps.
            m_ratingText[1].text = m_answerNumberTimes.ToString();
            m_ratingText[2].text = m_missNum.ToString();
            m_ratingText[3].text = m_wrongAnswerNumberTimes.ToString();

            // Results are handed to the shared score object before the end UI appears.
            BraviRel_Main.GameManager.Instance.GetGameScore.SetTotalGameScore = m_score;
            BraviRel_Main.GameManager.Instance.GetGameScore.SetShootingGameGood = m_answerNumberTimes;
            BraviRel_Main.GameManager.Instance.GetGameScore.SetShootingGameBad = m_wrongAnswerNumberTimes;
            BraviRel_Main.GameManager.Instance.GetGameScore.SetShootingGameMiss = m_missNum;

            // The end UI is shown only after the score object has been filled.
            m_endUI.SetActive(true);
        }

        /// <summary>
        /// Hooked to the popup button. It latches true until the next enable.
        /// </summary>
        public void ButtonClick()
        {
            m_isButtonClick = true;
        }
    }
}
