/*
 * Runs a memory-style flag matching game. On enable it picks a board by difficulty. On game start
 * it deals two shuffled copies of the flag indices to the buttons, shows them for a second, hides
 * them, and then judges clicks in pairs. A matching pair adds points and a mismatch subtracts 5;
 * once the target number of pairs is matched, the round's record is stored and a new deal starts.
 * When the end popup is raised, the best record fills the result screen and is sent to
 * GameManager's score object.
 */
using BraviRel;
using BraviRel_Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace BraviRel_Game
{
    public class NationalFlagGameManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the latest instance. Buttons read sprites and the input lock through it.
        /// </summary>
        public static NationalFlagGameManager Instance;

        [SerializeField] private List<GameObject> m_gameObject = new List<GameObject>();

        private NationalFlagGameScore m_nationalFlagGameScore = null;

        /// <summary>
        /// Pairs matched in the current deal; it is compared with m_successNum to detect a finished
        /// deal.
        /// </summary>
        private int m_successCount;
        private int m_successNum;
        /// <summary>
        /// Number of finished deals before the current one, stored as playCount in each new record.
        /// </summary>
        private int m_playCount;
        private int m_score;
        /// <summary>
        /// Shared input lock read by the buttons through GetButtonTwoTouch. While it is true,
        /// clicks are ignored.
        /// </summary>
        private bool m_isButtonTwoTouch = false;

        [SerializeField] private int mentalCode;     // 왼쪽, 오른쪽인지 설정
        [SerializeField] private int difficultyCode; // 쉬움, 보통, 어려움인지 설정

        [SerializeField] private Animator m_startUiAnimator;    //게임 시작 애니메이션을 위한 변수
        private bool m_isButtonClick;                           //게임 시작 애니메이션을 돌릴 시 버튼 클릭을 막기위한 변수
        [SerializeField] private Image m_faceIcon;              //결과창 이모티콘
        [SerializeField] private GameObject m_endUI;            //결과창 오브젝트

        private readonly List<int> m_nationalFlag = new List<int>(); //생성된 국기의 힌트 값을 표현한 리스트 변수
        private readonly List<int> m_line01 = new List<int>();       //왼쪽 줄 생성할 때 섞는 용도
        private readonly List<int> m_line02 = new List<int>();       //오른쪽 줄 생성할 때 섞는 용도
        [SerializeField] private List<Sprite> m_image = new List<Sprite>();       //각 이미지를 표현한 리스트 변수

        private readonly List<NationalFlagGameScore> m_nationalFlagGameScoresList = new List<NationalFlagGameScore>(); //게임 결과창의 정보를 표현하는 데 필요한 리스트 변수

        /// <summary>
        /// Flag indices of the cards picked since the last verdict. A second entry triggers the
        /// comparison.
        /// </summary>
        private readonly List<int> m_flagCode = new List<int>();

        /// <summary>
        /// A 0.25 s step. The coroutines chain several of these, for example four for the
        /// one-second preview.
        /// </summary>
        private readonly WaitForSeconds m_wait = new WaitForSeconds(0.25f);


        [SerializeField] private List<Image> m_starRating = new List<Image>();      //별점 표현 리스트
        [SerializeField] private List<Text> m_ratingText = new List<Text>();         //점수창 표현 리스트
        [SerializeField] private List<Sprite> m_faceSprite = new List<Sprite>();     //얼굴 이모티콘 리스트
        public delegate void NationalFlagGameEventHandler(int num, int nationalFlagNum);
        public static event NationalFlagGameEventHandler OnSetNationalFlag;
        public delegate void GameEventHandler();
        public static event GameEventHandler OnSuccess;
        public static event GameEventHandler OnFail;
        public static event GameEventHandler OnShowIn;
        public static event GameEventHandler OnShowOut;

        /// <summary>
        /// 참여중인 국기 스프라이트를 참조하는 프로퍼티
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public Sprite GetNationalFlagSprite(int num)
        {
            // List indexing throws when num is outside m_image. Deals use indices 0 to
            // m_successNum-1, so the hard board needs at least 10 sprites.
            return m_image[num];
        }

        /// <summary>
        /// 더블 클릭 불가(외부 참조)
        /// </summary>
        public bool GetButtonTwoTouch
        {
            get { return m_isButtonTwoTouch; }
        }

        /// <summary>
        /// 멘탈 코드값(외부 참조)
        /// </summary>
        public int GetMentalCode
        {
            get { return mentalCode; }
        }

        /// <summary>
        ///  멘탈 코드 값(외부 접근)
        /// </summary>
        public int SetMentalCode
        {
            set { mentalCode = value; }
        }

        /// <summary>
        /// 난이도 코드 값(외부 참조)
        /// </summary>
        public int GetDifficultyCode
        {
            get { return difficultyCode; }
        }

        /// <summary>
        /// 난이도 코드 값(외부 접근)
        /// </summary>
        public int SetDifficultyCode
        {
            set { difficultyCode = value; }
        }

        private void Awake()
        {
            Instance = this;
        }

        private void OnEnable()
        {
            GameManager.OnGameStart += GameStart;
            // Two handlers hang on OnGameEndPopup: EndGame hides the board after a delay, and
            // EndNationalFlagGame builds the results.
            GameManager.OnGameEndPopup += EndGame; //나갈 시 게임 벗어남 방지
            NationalFlagGameButton.OnClick += NationalFlagGameButtonClick;
            GameManager.OnStartCount += StartCountUiOn;
            GameManager.OnGamePopupButtonClick += GameButtonClick;
            GameManager.OnGameEndPopup += EndNationalFlagGame;

            // All boards are switched off first, so only the one chosen for the difficulty below
            // ends up active.
            for (int i = 0; i < m_gameObject.Count; i++)
            {
                m_gameObject[i].SetActive(false);
            }


            m_nationalFlagGameScoresList.Clear();

            m_isButtonClick = false;
            m_startUiAnimator.gameObject.SetActive(true);
            // Input stays locked until ShowGame finishes the preview.
            m_isButtonTwoTouch = true;

            m_playCount = 0;
            m_score = 0;
            m_successCount = 0;
            m_successNum = 0;

            m_nationalFlag.Clear();
            m_line01.Clear();
            m_line02.Clear();

            // Difficulty 0 gives 5 pairs at 20 points (5×20 = 100). Difficulty 1 gives 7 pairs at
            // 15 points (105, clamped to 100 later). Any other value gives 10 pairs at 10 points
            // (100).
            if (GetDifficultyCode.Equals(0))
            {
                m_gameObject[0].SetActive(true);
                m_successNum = 5;
                m_score = 20;
            }
            else if (GetDifficultyCode.Equals(1))
            {
                m_gameObject[1].SetActive(true);
                m_successNum = 7;
                m_score = 15;
            }
            else
            {
                m_gameObject[2].SetActive(true);
                m_successNum = 10;
                m_score = 10;
            }

            // Resets every subscribed button to hidden and unclicked.
            OnShowOut?.Invoke();
            m_endUI.SetActive(false);
        }

        private void OnDisable()
        {
            GameManager.OnGameStart -= GameStart;
            GameManager.OnGameEndPopup -= EndGame;
            NationalFlagGameButton.OnClick -= NationalFlagGameButtonClick;
            GameManager.OnStartCount -= StartCountUiOn;
            GameManager.OnGamePopupButtonClick -= GameButtonClick;
            GameManager.OnGameEndPopup -= EndNationalFlagGame;

            // The start animation's Animator is disabled and its scale reset. StartCountUiOn
            // enables it again on the "go" signal.
            m_startUiAnimator.enabled = false;
            m_startUiAnimator.gameObject.transform.localScale = Vector3.one;
            m_startUiAnimator.gameObject.SetActive(false);
            m_endUI.SetActive(false);
        }

        /// <summary>
        /// 게임 정지 창 BackButton은 false일 때 클릭 불능
        /// </summary>
        private bool GameButtonClick()
        {
            // m_isButtonClick is cleared on enable and set only by ButtonClick.
            return m_isButtonClick;
        }

        /// <summary>
        /// 게임 시작 텍스트 On
        /// </summary>
        /// <param name="num"></param>
        private void StartCountUiOn(GameUiManager.Signal num)
        {

            if (num == GameUiManager.Signal.go)
            {
                m_startUiAnimator.enabled = true;
            }
        }

        /// <summary>
        /// 게임 시작
        /// </summary>
        private void GameStart()
        {
            // false means first deal: no hide step, and the play count is not advanced.
            StartCoroutine(ShowGame(false));
        }

        /// <summary>
        /// 게임 종료
        /// </summary>
        private void EndGame()
        {
            StartCoroutine(ObjectOff());
        }

        /// <summary>
        /// 각 줄 끄기, 화살표 명시 오브젝트 끄기
        /// </summary>
        /// <returns></returns>
        private IEnumerator ObjectOff()
        {
            OnShowOut?.Invoke();

            // Four waits give the hide animation one second before the boards are switched off.
            yield return m_wait;
            yield return m_wait;
            yield return m_wait;
            yield return m_wait;

            for (int i = 0; i < m_gameObject.Count; i++)
            {
                m_gameObject[i].SetActive(false);
            }
        }
        /// <summary>
        /// 게임 씬
        /// </summary>
        /// <param name="action">true면 추가로 플레이, false는 처음 시작</param>
        /// <returns></returns>
        private IEnumerator ShowGame(bool action)
        {
            m_isButtonTwoTouch = true;

            // For a repeat deal, the previous cards are turned down and the play count advances
            // before the new record is made.
            if (action)
            {
                OnShowOut?.Invoke();
                m_playCount++;

                yield return m_wait;
                yield return m_wait;
            }

            // A new record is made for each deal. It joins the list only when the deal is
            // completed in SuccessGame.
            m_nationalFlagGameScore = new NationalFlagGameScore();
            m_nationalFlagGameScore.playCount = m_playCount;

            // The flag lists were cleared on enable or in SuccessGame before this call, so they
            // hold only this deal.
            CreateNationalFlag(m_successNum);

            yield return m_wait;
            yield return m_wait;

            // Every card is shown for one second (four waits) and then turned down by OnShowOut.
            OnShowIn?.Invoke();

            yield return m_wait;
            yield return m_wait;
            yield return m_wait;
            yield return m_wait;

            // The preview is over, so input unlocks and any stale pick is dropped.
            m_isButtonTwoTouch = false;
            m_flagCode.Clear();

            OnShowOut?.Invoke();

            yield return m_wait;

            m_isButtonTwoTouch = false;
        }

        
        /// <summary>
        /// 버튼 터치할 때
        /// </summary>
        /// <param name="num"></param>
        private void NationalFlagGameButtonClick(int num)
        {
            if(m_isButtonTwoTouch)
            {
                return;
            }

            Debug.Log("==========================");
            m_flagCode.Add(num);

            // The second pick locks input until the verdict coroutine ends. For example, picks 3
            // and 3 succeed, while 3 and 4 fail.
            if (m_flagCode.Count >= 2)
            {
                m_isButtonTwoTouch = true;

                if(m_flagCode[0] == m_flagCode[1])
                {
                    Debug.Log("ok");
                    StartCoroutine(SuccessGame());
                }
                else
                {
                    StartCoroutine(FailGame());
                    Debug.Log("no");
                }
            }
        }

        /// <summary>
        /// 국기가 매칭 될 때
        /// </summary>
        /// <returns></returns>
        private IEnumerator SuccessGame()
        {
            // The sound plays after 0.5 s, and input unlocks after 0.75 s.
            yield return m_wait;
            yield return m_wait;

            SoundManager.Instance.SetNationalFlagGame(SoundManager.NationalFlagGame.Success);

            yield return m_wait;

            m_isButtonTwoTouch = false;
            m_flagCode.Clear();

            // Clicked cards mark themselves as matched, so a later OnFail leaves them shown.
            OnSuccess?.Invoke();
            m_successCount++;
            m_nationalFlagGameScore.successCount++;
            // Points per match accumulate and are clamped at 100. For example, on the normal board
            // 7 × 15 = 105 becomes 100.
            m_nationalFlagGameScore.score += m_score;

            if(m_nationalFlagGameScore.score > 100)
            {
                m_nationalFlagGameScore.score = 100;
            }

            //목표 개수만큼 성공하면 다음 판 시작
            if (m_successCount == m_successNum)
            {
                // The deal is complete: the counter and lists are reset, the record is stored, and
                // ShowGame(true) deals the next board.
                m_successCount = 0;
                m_nationalFlag.Clear();
                m_line01.Clear();
                m_line02.Clear();
                m_nationalFlagGameScoresList.Add(m_nationalFlagGameScore);
                StartCoroutine(ShowGame(true));
            }
        }

        /// <summary>
        /// 국기가 일치하지 않을 경우
        /// </summary>
        /// <returns></returns>
        private IEnumerator FailGame()
        {
            yield return m_wait;
            yield return m_wait;

            SoundManager.Instance.SetNationalFlagGame(SoundManager.NationalFlagGame.Fail);

            yield return m_wait;

            m_isButtonTwoTouch = false;
            m_flagCode.Clear();
            
            // Each miss costs 5 points, clamped at 0. For example, 15 becomes 10 and 3 becomes 0.
            m_nationalFlagGameScore.failCount++;
            m_nationalFlagGameScore.score -= 5;

            if(m_nationalFlagGameScore.score < 0)
            {
                m_nationalFlagGameScore.score = 0;
            }
            
            // Turns down the clicked cards that are not already matched.
            OnFail?.Invoke();
        }

        /// <summary>
        /// 국기
        /// </summary>
        private void CreateNationalFlag(int num)
        {
            // Fisher–Yates shuffle of 0..num-1. Position i swaps with a random position from i to
            // num-1, since Random.Range with ints excludes its maximum. For example, num=5 can
            // give 3,0,4,1,2.
            int[] Array = Enumerable.Range(0, num).ToArray();

            for (int i = 0; i < num; i++)
            {
                int rand = Random.Range(i, num);
                int get = Array[rand];
                Array[rand] = Array[i];
                Array[i] = get;
            }

            for (int i = 0; i < num; i++)
            {
                m_line01.Add(Array[i]);
            }


            // A second, independent permutation, so each flag index appears exactly twice on the
            // board.
            Array = Enumerable.Range(0, num).ToArray();

            for (int i = 0; i < num; i++)
            {
                int rand = Random.Range(i, num);
                int get = Array[rand];
                Array[rand] = Array[i];
                Array[i] = get;
            }

            for (int i = 0; i < num; i++)
            {
                m_line02.Add(Array[i]);
            }

            // Interleaves the two permutations: slot 2i gets m_line01[i] and slot 2i+1 gets
            // m_line02[i]. This gives 10, 14 or 20 slots.
            for(int i = 0; i < num; i++)
            {
                m_nationalFlag.Add(m_line01[i]);
                m_nationalFlag.Add(m_line02[i]);
            }

            for(int i = 0; i < m_nationalFlag.Count; i++)
            {
                // Each button keeps only the call whose slot number equals its m_num.
                OnSetNationalFlag?.Invoke(i, m_nationalFlag[i]);
            }
            
        }

        /// <summary>
        /// 버튼 클릭
        /// </summary>
        public void ButtonClick()
        {
            m_isButtonClick = true;
        }

        private void EndNationalFlagGame()
        {
            // Starts at 0 and compares with a strict >, so if every record scores 0, record 0 is
            // reported.
            int highestScoreInt = 0;
            int highestIndex = 0;

            for(int i = 0; i < m_starRating.Count; i++)
            {
                m_starRating[i].enabled = false;
            }

            // If no deal was completed, the current unfinished record is reported instead.
            if(m_nationalFlagGameScoresList.Count <= 0)
            {
                m_nationalFlagGameScoresList.Add(m_nationalFlagGameScore);
            }

            for(int i = 0; i < m_nationalFlagGameScoresList.Count; i++)
            {
                if(m_nationalFlagGameScoresList[i].score > highestScoreInt)
                {
                    highestScoreInt = m_nationalFlagGameScoresList[i].score;
                    highestIndex = i;
                }
            }

            int starCount = 0;

            // Star bands: above 80 gives 5, above 60 gives 4, above 40 gives 3, above 20 gives 2,
            // and anything else gives 1. For example, 75 gives 4 stars and m_faceSprite[2].
            if(m_nationalFlagGameScoresList[highestIndex].score > 80)
            {
                starCount = 5;
                m_faceIcon.sprite = m_faceSprite[2];
            }
            else if (m_nationalFlagGameScoresList[highestIndex].score > 60)
            {
                starCount = 4;
                m_faceIcon.sprite = m_faceSprite[2];
            }
            else if (m_nationalFlagGameScoresList[highestIndex].score > 40)
            {
                starCount = 3;
                m_faceIcon.sprite = m_faceSprite[1];
            }
            else if (m_nationalFlagGameScoresList[highestIndex].score > 20)
            {
                starCount = 2;
                m_faceIcon.sprite = m_faceSprite[1];
            }
            else
            {
                starCount = 1;
                m_faceIcon.sprite = m_faceSprite[0];
            }

            // Up to five images are enabled, so m_starRating needs at least five entries.
            for(int i = 0; i < starCount; i++)
            {
                m_starRating[i].enabled = true;
            }

            // 1-based position of the best record in the list.
            m_ratingText[0].text = (highestIndex + 1) + "번 째"; //몇 번째 게임
            m_ratingText[1].text = m_nationalFlagGameScoresList[highestIndex].successCount.ToString(); //성공 횟수
            m_ratingText[2].text = m_nationalFlagGameScoresList[highestIndex].failCount.ToString(); //실패 횟수
            m_ratingText[3].text = m_nationalFlagGameScoresList[highestIndex].score.ToString(); //총 점수

            //데이터 매니지먼트 매니저로 값 보내는 로직
            GameManager.Instance.GetGameScore.SetTotalGameScore = m_nationalFlagGameScoresList[highestIndex].score; //총 점수
            GameManager.Instance.GetGameScore.SetNationalFlagGameSuccessCount = m_nationalFlagGameScoresList[highestIndex].successCount; //성공 횟수
            GameManager.Instance.GetGameScore.SetNationalFlagGameScoresFailCount = m_nationalFlagGameScoresList[highestIndex].failCount; //실패 횟수
            // The play count sent is the number of stored records, not the best record's
            // playCount.
            GameManager.Instance.GetGameScore.SetNationalFlagGamePlayCount = m_nationalFlagGameScoresList.Count; //몇 번째 게임
            m_endUI.SetActive(true);
        }
    }
}
