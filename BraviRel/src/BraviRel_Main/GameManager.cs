/*
 * Runs one single-player mini-game session. StartGame configures and activates the chosen game
 * manager and starts an intro coroutine. Update then drives a 3-second start countdown and a
 * 60-second game clock with a closing countdown, announcing each step through static events.
 * Headset state and mind values arrive through BraviRelThinkgearManager events: a bad state pauses
 * Update, and the mind value is picked by mental code and reported once per game second. When the
 * clock reaches its maximum, GameEnd decides how the feedback popup appears, and StopGame switches
 * every game off and resets the timers for the next run.
 */
using UnityEngine;
using System.Collections;
using BraviRel;
using BraviRel_Game;

namespace BraviRel_Main
{
    public class GameManager : MonoBehaviour
    {
        private static GameManager _instance;

        /// <summary>
        /// Lazily resolves the singleton. It returns the cached reference first, then any
        /// GameManager already in the scene, and only when none exists creates a GameObject named
        /// GameManager with a fresh component. Unity's boolean test also treats a destroyed
        /// component as missing.
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(GameManager)) as GameManager;

                    if (!_instance)
                    {
                        var go = new GameObject();

                        go.name = "GameManager";

                        _instance = go.AddComponent(typeof(GameManager)) as GameManager;
                    }
                }

                return _instance;
            }
        }


        /// <summary>
        /// StartGame switches these game managers on one at a time, and StopGame switches all six
        /// off. StopGame dereferences each one, so every field must be assigned.
        /// </summary>
        [SerializeField]
        private RunningGameManager m_runningGame;

        [SerializeField]
        private SwimmingGameManager m_swimmingGame;

        [SerializeField]
        private RowingGameManager m_rowingGame;

        [SerializeField]
        public ShootingGameManager m_shootingGame;

        [SerializeField]
        public NationalFlagGameManager m_nationalFlagGame;

        [SerializeField]
        public WordGameManager m_wordGame;

        /// <summary>
        /// Pause raised by ThinkgearState whenever the headset state is not Good. While true,
        /// Update returns at once, freezing the start countdown and the game clock alike.
        /// </summary>
        [SerializeField]
        private bool m_isStop = false;

        /// <summary>
        /// Becomes true only at the end of the GameStart coroutine. Until then Update ignores the
        /// frame, so no countdown runs during the intro.
        /// </summary>
        private bool m_isGameLoad = false;

        /// <summary>
        /// Second pause flag, set only from outside through SetButtonStop. It blocks Update exactly
        /// like m_isStop, but ThinkgearState never touches it.
        /// </summary>
        private bool m_isButtonStop = false;

        public bool GetGameLoad
        {
            get
            {
                return m_isGameLoad;
            }
        }

        public bool SetGameStop
        {
            set
            {
                m_isStop = value;
            }
        }

        public bool GetGameStop
        {
            get
            {
                return m_isStop;
            }
        }

        public bool SetButtonStop
        {
            set
            {
                m_isButtonStop = value;
            }
        }

        public bool GetButtonStop
        {
            get
            {
                return m_isButtonStop;
            }
        }


        /// <summary>
        /// The order matters. StartGame compares its integer argument against these values, and
        /// GameEnd treats stored codes below 3, the first three entries, as one group.
        /// </summary>
        public enum GameCode
        {
            RunningGame,
            SwimmingGame,
            RowingGame,
            ShootingGame,
            NationalFlagGame,
            WordGame,
        }

        public delegate void MainPopupUIEventHandler(MainPopupManager.MainPopupUI mainPopupUI);
        public static event MainPopupUIEventHandler OnMainPopupOff;
        public static event MainPopupUIEventHandler OnMainPopupOn;

        public delegate void MainMenuUIEventHandler(bool active);
        public static event MainMenuUIEventHandler OnMainUiActive;

        public delegate void GameMindEventHandler(int mindData);
        public static event GameMindEventHandler OnMindData;
        public delegate void GameEventHandler();
        public static event GameEventHandler OnGameStart;
        public static event GameEventHandler OnGameEnd;
        public static event GameEventHandler OnGameEndSignal;
        public static event GameEventHandler OnGameEndPopup;

        public static event GameEventHandler OnCameraOn;
        public static event GameEventHandler OnCameraOff;

        public delegate bool GameEventPopupHandler();
        /// <summary>
        /// GameEnd polls this bool-returning event once per frame until it yields true. With
        /// several subscribers, the call returns only the last subscriber's result.
        /// </summary>
        public static event GameEventPopupHandler OnGamePopupButtonClick;

        public delegate void GameCountEventHandler(GameUiManager.Signal signal);
        public static event GameCountEventHandler OnStartCount;

        public delegate void GameTimeEventHandler(int time);
        public static event GameTimeEventHandler OnGameTime;

        public delegate void GameStopEventHandler(bool active, BraviRelThinkgearManager.ThinkgearStateType thinkgearStateType);
        public static event GameStopEventHandler OnGameStop;

        /// <summary>
        /// False during the start countdown. Update sets it once the countdown timer passes 3
        /// seconds and from then on runs the game clock instead.
        /// </summary>
        private bool m_isStart = false;

        public bool GetGameStart
        {
            get
            {
                return m_isStart;
            }
        }

        /// <summary>
        /// GameScore is created only when missing, so recorded scores survive a disable and
        /// re-enable. The start and load flags are cleared so a re-enabled manager waits for a new
        /// GameStart before counting.
        /// </summary>
        private void OnEnable()
        {
            if (m_gameScore == null)
            {
                m_gameScore = new GameScore();
            }

            m_isStart = false;
            m_isGameLoad = false;

            BraviRelThinkgearManager.OnThinkgearState += ThinkgearState;
            BraviRelThinkgearManager.OnThinkgearGoodEvent += SetMindData;
        }

        private void OnDisable()
        {
            m_isStart = false;
            m_isGameLoad = false;

            BraviRelThinkgearManager.OnThinkgearState -= ThinkgearState;
            BraviRelThinkgearManager.OnThinkgearGoodEvent -= SetMindData;
        }

        /// <summary>
        /// Every state other than Good becomes a pause, and Good resumes. Listeners then receive
        /// both the new pause flag and the raw state.
        /// </summary>
        private void ThinkgearState(BraviRelThinkgearManager.ThinkgearStateType thinkgearStateType)
        {
            if (thinkgearStateType != BraviRelThinkgearManager.ThinkgearStateType.Good)
            {
                m_isStop = true;
            }
            else
            {
                m_isStop = false;
            }

            if (OnGameStop != null)
                OnGameStop(m_isStop, thinkgearStateType);
        }

        /// <summary>
        /// Latest value from SetMindData. Update sends it to OnMindData only once per game second,
        /// so values arriving between ticks overwrite each other and only the last one is reported.
        /// </summary>
        private int m_mindData;

        public int GetSetMindData
        {
            get
            {
                return m_mindData;
            }
            set
            {
                m_mindData = value;
            }
        }

        /// <summary>
        /// Picks the value to track from the selected mental code: attention for focus, meditation
        /// for meditation, and the truncated average for any other code. For example, attention 70
        /// and meditation 45 give 115 * 0.5 = 57.5, stored as 57.
        /// </summary>
        private void SetMindData(MindData.MindDataType mindData)
        {
            if (DataManagementManager.Instance.GetSingleGameData.GetMentalCode == (int)SingleGameData.MentalCode.focus)   //주의력
            {
                m_mindData = mindData.Get_Attention();
            }
            else if (DataManagementManager.Instance.GetSingleGameData.GetMentalCode == (int)SingleGameData.MentalCode.meditation)      //이완
            {
                m_mindData = mindData.Get_Meditation();
            }
            else
            {
                m_mindData = (int)((mindData.Get_Attention() + mindData.Get_Meditation()) * 0.5f);
            }
        }

        /// <summary>
        /// Cached waits reused on every GameStart run: 2 seconds before the main UI is hidden and
        /// 0.5 seconds before the camera intro.
        /// </summary>
        private WaitForSeconds m_wait = new WaitForSeconds(2f);
        private WaitForSeconds m_wait1 = new WaitForSeconds(0.5f);

        private float m_startTime = 0f;
        private float m_gameTime = 0f;

        /// <summary>
        /// These hold the last whole second handled in each phase, and events fire only when the
        /// truncated timer differs from them. Starting at 3 means the first start frame, which
        /// truncates to 0, fires at once.
        /// </summary>
        private int m_startCountTime = 3;
        private int m_endCountTime = 3;

        /// <summary>
        /// The start countdown spans 3 seconds. The closing countdown covers the last 3 seconds
        /// before m_gameTimeMax.
        /// </summary>
        private readonly float m_startTimeMax = 3f;
        [SerializeField]
        private readonly float m_gameTimeMax = 60f;

        /// <summary>
        /// Once loaded and unpaused, each frame runs one of three phases: the start countdown, the
        /// single frame that sets m_isStart and raises OnGameStart, or the game clock.
        /// </summary>
        private void Update()
        {
            if (GetGameStop)
            {
                return;
            }

            if (GetButtonStop)
            {
                return;
            }

            if (!m_isGameLoad)
            {
                return;
            }

            // Trace: truncated 0 shows num3, 1 shows num2 and 2 shows num1. The frame that pushes
            // the timer past 3 truncates to 3 and shows go, and the next frame fails the test and
            // starts the game. Each cue and its sound fire only when OnStartCount has a
            // subscriber.
            if (m_startTime <= m_startTimeMax && !m_isStart)
            {
                m_startTime += Time.deltaTime;

                if (m_startCountTime != (int)m_startTime)
                {
                    m_startCountTime = (int)m_startTime;
                    Debug.Log("start : " + (m_startTimeMax - m_startCountTime));
                    if (m_startTimeMax - m_startCountTime == 3f)
                    {
                        if (OnStartCount != null)
                        {
                            OnStartCount(GameUiManager.Signal.num3);
                            SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.Count);
                        }
                    }
                    else if (m_startTimeMax - m_startCountTime == 2f)
                    {
                        if (OnStartCount != null)
                        {
                            OnStartCount(GameUiManager.Signal.num2);
                            SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.Count);
                        }
                    }
                    else if (m_startTimeMax - m_startCountTime == 1f)
                    {
                        if (OnStartCount != null)
                        {
                            OnStartCount(GameUiManager.Signal.num1);
                            SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.Count);
                        }
                    }
                    else if (m_startTimeMax - m_startCountTime == 0f)
                    {
                        if (OnStartCount != null)
                        {
                            OnStartCount(GameUiManager.Signal.go);
                            SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.GO);
                        }
                    }
                }
            }
            else if (!m_isStart)
            {
                m_isStart = true;
                if (OnGameStart != null)
                    OnGameStart();
            }
            else
            {
                // On each new whole game second, this reports the mind value and the elapsed
                // seconds. Reporting continues past m_gameTimeMax, because only StopGame resets
                // the clock.
                m_gameTime += Time.deltaTime;
                if (m_endCountTime != (int)m_gameTime)
                {
                    m_endCountTime = (int)m_gameTime;
                    if (OnMindData != null)
                        OnMindData(m_mindData);

                    if (OnGameTime != null)
                        OnGameTime(m_endCountTime);

                    // With the default 60, this is true for seconds 57 through 60. At 57, the test
                    // 57 >= 60 - 3 holds and 60 - 57 = 3 is not negative, while 61 and later fail
                    // the second test. OnGameEndSignal fires on each of those four seconds.
                    if (m_endCountTime >= m_gameTimeMax - 3f && m_gameTimeMax - m_endCountTime >= 0f)
                    {
                        Debug.Log("game : " + (m_gameTimeMax - m_endCountTime));
                        if (OnGameEndSignal != null)
                            OnGameEndSignal();

                        if (m_gameTimeMax - m_endCountTime == 3f)
                        {
                            if (OnStartCount != null)
                            {
                                OnStartCount(GameUiManager.Signal.num3);
                                SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.Count);
                            }
                        }
                        else if (m_gameTimeMax - m_endCountTime == 2f)
                        {
                            if (OnStartCount != null)
                            {
                                OnStartCount(GameUiManager.Signal.num2);
                                SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.Count);
                            }
                        }
                        else if (m_gameTimeMax - m_endCountTime == 1f)
                        {
                            if (OnStartCount != null)
                            {
                                OnStartCount(GameUiManager.Signal.num1);
                                SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.Count);
                            }
                        }
                        else if (m_gameTimeMax - m_endCountTime == 0f)
                        {
                            if (OnStartCount != null)
                            {
                                OnStartCount(GameUiManager.Signal.end);
                                SoundManager.Instance.SetRacingGameEffect(SoundManager.RacingGameEffect.GameOver);
                            }
                        }

                        // GameEnd starts exactly once, on the tick where the remaining time is 0.
                        if (m_gameTimeMax - m_endCountTime == 0f)
                        {
                            StartCoroutine(GameEnd());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands the mental and difficulty codes to the chosen game before activating its
        /// GameObject, then starts the intro. A code outside GameCode does nothing, so no intro
        /// runs and Update stays idle.
        /// </summary>
        public void StartGame(int gameCode, int mentalCode, int difficultyCode)
        {
            switch (gameCode)
            {
                case (int)GameCode.RunningGame:
                    m_runningGame.SetMentalCode = mentalCode;
                    m_runningGame.SetDifficultyCode = difficultyCode;
                    m_runningGame.gameObject.SetActive(true);
                    StartCoroutine(GameStart());
                    break;
                case (int)GameCode.SwimmingGame:
                    m_swimmingGame.SetMentalCode = mentalCode;
                    m_swimmingGame.SetDifficultyCode = difficultyCode;
                    m_swimmingGame.gameObject.SetActive(true);
                    StartCoroutine(GameStart());
                    break;
                case (int)GameCode.RowingGame:
                    m_rowingGame.SetMentalCode = mentalCode;
                    m_rowingGame.SetDifficultyCode = difficultyCode;
                    m_rowingGame.gameObject.SetActive(true);
                    StartCoroutine(GameStart());
                    break;
                case (int)GameCode.ShootingGame:
                    m_shootingGame.SetMentalCode = mentalCode;
                    m_shootingGame.SetDifficultyCode = difficultyCode;
                    m_shootingGame.gameObject.SetActive(true);
                    StartCoroutine(GameStart());
                    break;
                case (int)GameCode.NationalFlagGame:
                    m_nationalFlagGame.SetMentalCode = mentalCode;
                    m_nationalFlagGame.SetDifficultyCode = difficultyCode;
                    m_nationalFlagGame.gameObject.SetActive(true);
                    StartCoroutine(GameStart());
                    break;
                case (int)GameCode.WordGame:
                    m_wordGame.SetMentalCode = mentalCode;
                    m_wordGame.SetDifficultyCode = difficultyCode;
                    m_wordGame.gameObject.SetActive(true);
                    StartCoroutine(GameStart());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The branch uses the game code stored in DataManagementManager, not the code passed to
        /// StartGame. Codes below 3 raise OnGameEnd and open the feedback popup after 7 seconds.
        /// Other games show their own end popup after 1 second and then wait for a popup-button
        /// handler, polled each frame, or fall back to 7 seconds when none is subscribed.
        /// </summary>
        private IEnumerator GameEnd()
        {
            Debug.Log(DataManagementManager.Instance.GetSingleGameData.GetGameCode);
            if (DataManagementManager.Instance.GetSingleGameData.GetGameCode < 3)      //달리기, 수영, 조정 끄기
            {
                Debug.Log("End");
                if (OnGameEnd != null)
                    OnGameEnd();

                yield return new WaitForSeconds(7f);
                if (OnMainPopupOn != null)
                    OnMainPopupOn(MainPopupManager.MainPopupUI.SingleGameFeedback);
            }
            else
            {
                if (OnGameEnd != null)
                    OnGameEnd();

                yield return new WaitForSeconds(1f);
                if (OnGameEndPopup != null)
                    OnGameEndPopup();

                if (OnGamePopupButtonClick != null)
                {
                    while (!OnGamePopupButtonClick())
                    yield return null;

                    if (OnMainPopupOn != null)
                        OnMainPopupOn(MainPopupManager.MainPopupUI.SingleGameFeedback);
                }
                else
                {
                    yield return new WaitForSeconds(7f);
                    if (OnMainPopupOn != null)
                        OnMainPopupOn(MainPopupManager.MainPopupUI.SingleGameFeedback);
                }
            }
        }

        /// <summary>
        /// After 2 seconds, this hides the main menu, switches to game music and closes the
        /// GameStart popup. After 0.5 seconds more, it shows the camera intro for 5 seconds. Only
        /// then does m_isGameLoad let Update begin, about 7.5 seconds after StartGame.
        /// </summary>
        private IEnumerator GameStart()
        {
            yield return m_wait;
            if (OnMainUiActive != null)
                OnMainUiActive(false);

            SoundManager.Instance.SoundBackgroundChange(SoundManager.BackgroundType.Game);

            if (OnMainPopupOff != null)
                OnMainPopupOff(MainPopupManager.MainPopupUI.GameStart);

            yield return m_wait1;

            if (OnCameraOn != null)
                OnCameraOn();

            yield return new WaitForSeconds(5f);

            if (OnCameraOff != null)
                OnCameraOff();

            m_isGameLoad = true;
        }

        /// <summary>
        /// Switches off all six games whichever one ran, and clears the start, load and timer state
        /// so the next StartGame counts from zero. The pause flags keep their values. Training mode
        /// hands off to the training manager's upload; any other mode restores main music and the
        /// main menu.
        /// </summary>
        public void StopGame(DataManagementManager.ModeType modeType)
        {
            m_runningGame.gameObject.SetActive(false);
            m_swimmingGame.gameObject.SetActive(false);
            m_rowingGame.gameObject.SetActive(false);
            m_shootingGame.gameObject.SetActive(false);
            m_nationalFlagGame.gameObject.SetActive(false);
            m_wordGame.gameObject.SetActive(false);

            m_isStart = false;
            m_isGameLoad = false;

            m_startTime = 0f;
            m_gameTime = 0f;

            if (modeType == DataManagementManager.ModeType.Training)
            {
                BraviRelTrainingManager.instance.UploadTrainingResults();
            }
            else
            {
                SoundManager.Instance.SoundBackgroundChange(SoundManager.BackgroundType.Main);
                if (OnMainUiActive != null)
                    OnMainUiActive(true);
            }
        }

        /// <summary>
        /// One score container for the manager's lifetime, created in OnEnable and handed out by
        /// reference through GetGameScore.
        /// </summary>
        private GameScore m_gameScore;

        public GameScore GetGameScore
        {
            get
            {
                return m_gameScore;
            }
        }
    }

    /// <summary>
    /// Plain holder of per-game results, with paired set and get properties and no validation. The
    /// graph list starts empty, SetGraphData replaces the reference, and GetGraphData returns that
    /// same list, so a caller's changes are seen by every other reader.
    /// </summary>
    public class GameScore
    {
        private int m_totalGameScore;

        public int SetTotalGameScore
        {
            set
            {
                m_totalGameScore = value;
            }
        }

        public int GetTotalGameScore
        {
            get
            {
                return m_totalGameScore;
            }
        }

        private int m_averageMental;

        public int SetAverageMental
        {
            set
            {
                m_averageMental = value;
            }
        }

        public int GetAverageMental
        {
            get
            {
                return m_averageMental;
            }
        }

        private System.Collections.Generic.List<int> m_graphData = new System.Collections.Generic.List<int>();

        public System.Collections.Generic.List<int> SetGraphData
        {
            set
            {
                m_graphData = value;
            }
        }

        public System.Collections.Generic.List<int> GetGraphData
        {
            get
            {
                return m_graphData;
            }
        }

        private int m_nationalFlagGameSuccessCount;

        public int SetNationalFlagGameSuccessCount
        {
            set
            {
                m_nationalFlagGameSuccessCount = value;
            }
        }

        public int GetNationalFlagGameSuccessCount
        {
            get
            {
                return m_nationalFlagGameSuccessCount;
            }
        }

        private int m_nationalFlagGameScoresFailCount;

        public int SetNationalFlagGameScoresFailCount
        {
            set
            {
                m_nationalFlagGameScoresFailCount = value;
            }
        }

        public int GetNationalFlagGameScoresFailCount
        {
            get
            {
                return m_nationalFlagGameScoresFailCount;
            }
        }

        private int m_nationalFlagGamePlayCount;

        public int SetNationalFlagGamePlayCount
        {
            set
            {
                m_nationalFlagGamePlayCount = value;
            }
        }

        public int GetNationalFlagGamePlayCount
        {
            get
            {
                return m_nationalFlagGamePlayCount;
            }
        }

        private int m_shootingGameGood;

        public int SetShootingGameGood
        {
            set
            {
                m_shootingGameGood = value;
            }
        }

        public int GetShootingGameGood
        {
            get
            {
                return m_shootingGameGood;
            }
        }

        private int m_shootingGameMiss;

        public int SetShootingGameMiss
        {
            set
            {
                m_shootingGameMiss = value;
            }
        }

        public int GetShootingGameMiss
        {
            get
            {
                return m_shootingGameMiss;
            }
        }

        private int m_shootingGameBad;

        public int SetShootingGameBad
        {
            set
            {
                m_shootingGameBad = value;
            }
        }

        public int GetShootingGameBad
        {
            get
            {
                return m_shootingGameBad;
            }
        }

        private int m_wordGameGood;

        public int SetWordGameGood
        {
            set
            {
                m_wordGameGood = value;
            }
        }

        public int GetWordGameGood
        {
            get
            {
                return m_wordGameGood;
            }
        }

        private int m_wordGameMiss;

        public int SetWordGameMiss
        {
            set
            {
                m_wordGameMiss = value;
            }
        }

        public int GetWordGameMiss
        {
            get
            {
                return m_wordGameMiss;
            }
        }

        private int m_wordGamePlayCount;

        public int SetWordGamePlayCount
        {
            set
            {
                m_wordGamePlayCount = value;
            }
        }

        public int GetWordGamePlayCount
        {
            get
            {
                return m_wordGamePlayCount;
            }
        }
    }
}
