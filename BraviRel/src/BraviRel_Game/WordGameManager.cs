/*
 * Runs a word game in two steps. Step 1 shows a word together with a drawing canvas; step 2 shows
 * a distractor word from the same list and a row of buttons that each spell the word, one of which
 * is the correct answer. OnEnable resets the scores, subscribes to GameManager events and builds a
 * shuffled question list for the current difficulty. OnGameStart then calls StartGame, a correct
 * click moves to the next question through StartNewGame, and OnGameEndPopup triggers EndGame,
 * which turns the score into stars and writes the totals into the shared GameScore. Main popups
 * pause the drawing view through m_isDrawStop, which Update enforces every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BraviRel_Main;

namespace BraviRel_Game
{
    public class WordGameManager : MonoBehaviour
    {
        //STEP
        [SerializeField] GameObject m_step1, m_step2;

        //카메라 & 캔버스
        [SerializeField] GameObject m_wordGameCamera, m_wordGameCanvas;

        //문제 텍스트
        [SerializeField] Text m_problemText,m_problemText_STEP2;

        //보기 텍스트
        [SerializeField] Text m_exampleText1, m_exampleText2;

        //버튼
        [SerializeField] Button[] m_problemButton;

        //Ui 애니메이터
        [SerializeField] Animator m_startUiAnimator;

        //그림판
        [SerializeField] DrawingCanvas m_drawingCanvas;

        //dbcode
        [SerializeField] int mentalCode;
        /// <summary>
        /// 0 selects the easy list, 1 the normal list, and any other value the hard list;
        /// SetProblem, OrderProblem and GetExample all follow this rule.
        /// </summary>
        [SerializeField] int difficultyCode;

        /// <summary>
        /// Reading and writing go through two separate properties, one get-only and one set-only.
        /// </summary>
        public int GetMentalCode { get { return mentalCode; } }
        public int SetMentalCode { set { mentalCode = value; } }
        public int GetDifficultyCode { get { return difficultyCode; } }
        public int SetDifficultyCode { set { difficultyCode = value; } }

        WordGameProblem m_wordGameProblem;//문제
        List<string> m_problem;//문제 리스트
        List<string> m_example;//보기
        /// <summary>
        /// Four rotation sets for the current difficulty, filled by OrderProblem; StartGame gives
        /// each answer button a different one.
        /// </summary>
        List<Vector3[]> rotationValue;//회전 값
        /// <summary>
        /// Letter count passed to each button's SetTextSize: 2, 3 or 4, matching the word length in
        /// the easy, normal and hard lists.
        /// </summary>
        int m_length;

        /// <summary>
        /// One shared 0.25 s wait, yielded twice in a row for each half-second pause in
        /// StartNewGame.
        /// </summary>
        WaitForSeconds m_wait = new WaitForSeconds(0.25f);

        /// <summary>
        /// Index of the current question in m_problem; StartGame wraps it back to 0 and reshuffles
        /// once it passes the end.
        /// </summary>
        int m_gameCount;//문제 카운트

        /// <summary>
        /// Kept within 0 to 100: +10 for each correct answer and -5 for each wrong click.
        /// </summary>
        int m_totalScore;//점수

        /// <summary>
        /// Counts of wrong and correct clicks, shown on the end screen and reported to GameScore.
        /// </summary>
        int m_minusScore;
        int m_plusScore;

        /// <summary>
        /// m_isDrawTime is true from StartGame until the step-2 panel opens. m_isDrawStop is set
        /// while a main popup is open and after the game ends. m_DrawShowTime measures the delay
        /// before the drawing view reappears.
        /// </summary>
        bool m_isDrawTime;
        bool m_isDrawStop;
        float m_DrawShowTime;

        /// <summary>
        /// Starts at 1 and rises with each correct answer, so after three correct answers it
        /// reports 4.
        /// </summary>
        int m_playCount = 1;

        /// <summary>
        /// Each set holds four Euler rotations, passed together to ProblemButton.SetTextRotation.
        /// Easy rounds use the first, second, third and fiveth sets; normal and hard rounds use
        /// fourth in place of fiveth.
        /// </summary>
        Vector3[] fourthRotation = new Vector3[] {
        new Vector3(0f,0f,0f),
        new Vector3(0f,0f,0f),
        new Vector3(0f,180f,0f),
        new Vector3(0f,0f,0f) };

        Vector3[] secondRotation = new Vector3[] {
        new Vector3(0f,0f,0f),
        new Vector3(0f,180f,0f),
        new Vector3(0f,0f,0f),
        new Vector3(0f,0f,0f) };

        Vector3[] thirdRotation = new Vector3[] {
        new Vector3(0f,180f,0f),
        new Vector3(0f,0f,0f),
        new Vector3(0f,0f,0f),
        new Vector3(0f,0f,0f) };

        Vector3[] firstRotation = new Vector3[] {
        new Vector3(0f, 180f, 0f),
        new Vector3(0f, 180f, 0f),
        new Vector3(0f, 180f, 0f),
        new Vector3(0f, 180f, 0f) };

        Vector3[] fivethRotation = new Vector3[] {
        new Vector3(0f, 180f, 0f),
        new Vector3(180f,180f,0f),
        new Vector3(180f,180f,0f),
        new Vector3(0f, 180f, 0f) };

        /// <summary>
        /// EndGame needs at least five star images, three rating texts and three face sprites.
        /// </summary>
        [SerializeField] List<Image> m_starRating = new List<Image>();
        [SerializeField] List<Text> m_ratingText = new List<Text>();
        [SerializeField] List<Sprite> m_faceSprite = new List<Sprite>();

        [SerializeField] Image m_faceIcon;

        [SerializeField] GameObject m_endUI;


        /// <summary>
        /// Counters are reset and the question list is rebuilt on every enable, so each activation
        /// starts a fresh game. The start animation object is shown here, but its animator is
        /// enabled only later, by the go signal.
        /// </summary>
        private void OnEnable()
        {
            //UI 비활성화
            m_step1.SetActive(false);
            m_step2.SetActive(false);

            //이벤트 구독
            BraviRel_Main.GameManager.OnStartCount += StartCountUiOn;
            BraviRel_Main.GameManager.OnGameStart += GameStart;
            BraviRel_Main.GameManager.OnGameEndPopup += EndGame;
            BraviRel_Main.GameManager.OnGamePopupButtonClick += GameButtonClick;

            //컨트롤러 컨트롤
            BraviRelButtonManager_Main.OnSetMainPopup += SetMainPopupUI;
            BraviRelButtonManager_Main.OnOffMainPopup += MainPopupUIOff;

            //변수 초기화
            m_isDrawTime = false;
            m_isDrawStop = false;
            m_DrawShowTime = 0f;

            m_totalScore = 0; ;

            m_minusScore = 0;
            m_plusScore = 0;

            m_playCount = 1;

            m_gameCount = 0;

            m_isButtonClick = false;

            //게임카운트 동안 문제 제작
            if (m_wordGameProblem == null) { m_wordGameProblem = new WordGameProblem(); }
            if (m_problem == null) { m_problem = new List<string>(); }
            if (m_example == null) { m_example = new List<string>(); }
            if (rotationValue == null) { rotationValue = new List<Vector3[]>();}
            SetProblem();

            //게임시작 UI활성화
            m_startUiAnimator.gameObject.SetActive(true);
        }

        bool m_isButtonClick;

        /// <summary>
        /// Answers OnGamePopupButtonClick; ButtonClick sets the flag and only OnEnable clears it.
        /// </summary>
        bool GameButtonClick()
        {
            return m_isButtonClick;
        }

        private void MainPopupUIOff(MainPopupManager.MainPopupUI mainPopupUI)
        {
            m_isDrawStop = false;
        }

        /// <summary>
        /// Opening any main popup stops the drawing view; closing one clears the stop so Update can
        /// show the view again.
        /// </summary>
        private void SetMainPopupUI(MainPopupManager.MainPopupUI mainPopupUI)
        {
            m_isDrawStop = true;
        }

        /// <summary>
        /// While stopped, the drawing camera and canvas are forced off every frame. During draw
        /// time, a hidden view comes back only after 0.5 s of accumulated frame time, about 30
        /// frames at 60 fps, and the timer resets once the view is visible.
        /// </summary>
        private void Update()
        {
            if(m_isDrawStop)
            {
                m_wordGameCamera.SetActive(false);
                m_wordGameCanvas.SetActive(false);
                return;
            }

            if (m_isDrawTime)
            {
                if (!m_wordGameCamera.activeSelf)
                {
                    if (m_DrawShowTime >= 0.5f)
                    {
                        m_wordGameCamera.SetActive(true);
                        m_wordGameCanvas.SetActive(true);
                    }
                    else
                    {
                        m_DrawShowTime += Time.deltaTime;
                    }
                }
                else
                {
                    m_DrawShowTime = 0;
                }
            }

        }

        /// <summary>
        /// Stops the drawing view, hides both steps and maps the score to stars: above 80 gives 5,
        /// above 60 gives 4, above 40 gives 3, above 20 gives 2, and anything else gives 1. The
        /// face sprite is index 2 for 4 or 5 stars, 1 for 2 or 3 stars, and 0 for 1 star. Example:
        /// 80 gives 4 stars and 85 gives 5.
        /// </summary>
        private void EndGame()
        {
            m_isDrawStop = true;
            m_step2.SetActive(false);

            m_wordGameCamera.SetActive(false);
            m_wordGameCanvas.SetActive(false);
            m_step1.SetActive(false);

            // All stars are switched off first, so only the first starCount end up on.
            for(int i = 0; i < m_starRating.Count; i++)
            {
                m_starRating[i].enabled = false;
            }

            int starCount = 0;

            if (m_totalScore > 80)
            {
                starCount = 5;
                m_faceIcon.sprite = m_faceSprite[2];
            }
            else if(m_totalScore > 60)
            {
                starCount = 4;
                m_faceIcon.sprite = m_faceSprite[2];
            }
            else if (m_totalScore > 40)
            {
                starCount = 3;
                m_faceIcon.sprite = m_faceSprite[1];
            }
            else if (m_totalScore > 20)
            {
                starCount = 2;
                m_faceIcon.sprite = m_faceSprite[1];
            }
            else
            {
                starCount = 1;
                m_faceIcon.sprite = m_faceSprite[0];
            }

            for(int i =0; i < starCount; i++)
            {
                m_starRating[i].enabled = true;
            }

            m_ratingText[0].text = m_plusScore.ToString();
            m_ratingText[1].text = m_minusScore.ToString();
            m_ratingText[2].text = m_totalScore.ToString();

            // Final values are written into the shared GameScore before the end panel opens.
            BraviRel_Main.GameManager.Instance.GetGameScore.SetTotalGameScore = m_totalScore;
            BraviRel_Main.GameManager.Instance.GetGameScore.SetWordGameGood = m_plusScore;
            BraviRel_Main.GameManager.Instance.GetGameScore.SetWordGameMiss = m_minusScore;
            BraviRel_Main.GameManager.Instance.GetGameScore.SetWordGamePlayCount = m_playCount;

            m_endUI.SetActive(true);
        }

        private void GameStart()
        {
            StartGame(m_gameCount);
        }

        /// <summary>
        /// Clears both lists and rebuilds them from the list for the current difficulty.
        /// </summary>
        void SetProblem()//문제 셋팅
        {
            m_problem.Clear();
            m_example.Clear();
            if (GetDifficultyCode.Equals(0))
            {
                OrderProblem(m_wordGameProblem.GetEasyProblemCount);
            }
            else if (GetDifficultyCode.Equals(1))
            {
                OrderProblem(m_wordGameProblem.GetNormalProblemCount);
            }
            else
            {
                OrderProblem(m_wordGameProblem.GetHardProblemCount);
            }
        }

        /// <summary>
        /// Shuffles the indices 0 to num-1 with a Fisher–Yates pass; the integer Random.Range
        /// excludes its upper bound, so position i swaps with a position from i to num-1. It then
        /// fills m_problem in that order and pairs each word with a distractor. Example: num 8
        /// yields a permutation of 0 to 7, so each easy word appears exactly once per cycle.
        /// </summary>
        void OrderProblem(int num)//문제 순서 무작위
        {
            int[] ar = Enumerable.Range(0, num).ToArray();
            for (int i = 0; i < num; i++)
            {
                int randomNum = Random.Range(i, num);
                int tmp = ar[randomNum];
                ar[randomNum] = ar[i];
                ar[i] = tmp;
            }
            // Difficulty also chooses the rotation sets and the letter count that StartGame uses.
            rotationValue.Clear();
            if (GetDifficultyCode.Equals(0))
            {
                rotationValue.Add(firstRotation);
                rotationValue.Add(secondRotation);
                rotationValue.Add(thirdRotation);
                rotationValue.Add(fivethRotation);
                m_length = 2;
            }
            else if (GetDifficultyCode.Equals(1))
            {
                rotationValue.Add(firstRotation);
                rotationValue.Add(secondRotation);
                rotationValue.Add(thirdRotation);
                rotationValue.Add(fourthRotation);
                m_length = 3;
            }
            else
            {
                rotationValue.Add(firstRotation);
                rotationValue.Add(secondRotation);
                rotationValue.Add(thirdRotation);
                rotationValue.Add(fourthRotation);
                m_length = 4;
            }

            for (int i = 0; i < num; i++)
            {
                if (GetDifficultyCode.Equals(0))
                {
                    m_problem.Add(m_wordGameProblem.GetEasyProblemWord(ar[i]));
                    m_example.Add(GetExample(m_wordGameProblem.GetEasyProblemWord(ar[i])));
                }
                else if (GetDifficultyCode.Equals(1))
                {
                    m_problem.Add(m_wordGameProblem.GetNormalProblemWord(ar[i]));
                    m_example.Add(GetExample(m_wordGameProblem.GetNormalProblemWord(ar[i])));
                }
                else
                {
                    m_problem.Add(m_wordGameProblem.GetHardProblemWord(ar[i]));
                    m_example.Add(GetExample(m_wordGameProblem.GetHardProblemWord(ar[i])));
                }
            }
        }

        /// <summary>
        /// Draws random words from the same difficulty list until one differs from overlap, so it
        /// depends on that list holding at least two different words.
        /// </summary>
        string GetExample(string overlap)
        {
            string tmp = string.Empty;
            do
            {
                if (GetDifficultyCode.Equals(0))
                {
                    tmp = m_wordGameProblem.GetEasyProblemWord(Random.Range(0, m_wordGameProblem.GetEasyProblemCount));
                }
                else if (GetDifficultyCode.Equals(1))
                {
                    tmp = m_wordGameProblem.GetNormalProblemWord(Random.Range(0, m_wordGameProblem.GetNormalProblemCount));
                }
                else
                {
                    tmp = m_wordGameProblem.GetHardProblemWord(Random.Range(0, m_wordGameProblem.GetHardProblemCount));
                }
            } while (tmp == overlap);
            return tmp;
        }

        /// <summary>
        /// Unsubscribes every handler added in OnEnable and returns the start animation object to
        /// disabled, unit scale and hidden, ready for the next activation.
        /// </summary>
        private void OnDisable()
        {
            //이벤트 구독해제
            BraviRel_Main.GameManager.OnStartCount -= StartCountUiOn;
            BraviRel_Main.GameManager.OnGameStart -= GameStart;
            BraviRel_Main.GameManager.OnGameEndPopup -= EndGame;
            BraviRel_Main.GameManager.OnGamePopupButtonClick -= GameButtonClick;

            BraviRelButtonManager_Main.OnSetMainPopup -= SetMainPopupUI;
            BraviRelButtonManager_Main.OnOffMainPopup -= MainPopupUIOff;

            //게임 시작 카운트 초기화
            m_startUiAnimator.enabled = false;
            m_startUiAnimator.gameObject.transform.localScale = Vector3.one;
            m_startUiAnimator.gameObject.SetActive(false);
            //End UI 비활성화
            m_endUI.SetActive(false);
        }

        /// <summary>
        /// Only the go signal enables the start animator; other countdown signals are ignored.
        /// </summary>
        private void StartCountUiOn(BraviRel_Main.GameUiManager.Signal num)
        {
            if (num == BraviRel_Main.GameUiManager.Signal.go)
            {
                m_startUiAnimator.enabled = true;
            }
        }

        /// <summary>
        /// Shows question num in step 1, restarting from a reshuffled list when num runs past the
        /// end. The same word and distractor are written to the texts of both steps.
        /// </summary>
        private void StartGame(int num)//문제 및 보기 셋팅
        {
            if (num >= m_problem.Count)
            {
                SetProblem();
                m_gameCount = 0;
                num = m_gameCount;
            }

            // Draw time starts here, so Update may show the drawing view again until
            // ClickStartProblem ends it.
            m_isDrawTime = true;
            m_drawingCanvas.ClearCanvas();
            m_step2.SetActive(false);

            m_wordGameCamera.SetActive(true);
            m_wordGameCanvas.SetActive(true);
            m_step1.SetActive(true);

            m_problemText.text = m_problem[num];
            m_problemText_STEP2.text = m_problem[num];
            m_exampleText1.text = m_example[num];
            m_exampleText2.text = m_example[num];

            // The shared rotation uses 0 or 180 for x and for y, and one of 0, 90, 180 or 270 for
            // z; a result whose euler angles equal zero is rerolled.
            Quaternion quaternion = Quaternion.Euler(new Vector3(180 * Random.Range(0, 2), 180 * Random.Range(0, 2), 90 * Random.Range(0, 4)));
            while (quaternion.eulerAngles == Vector3.zero)
            {
                quaternion = Quaternion.Euler(new Vector3(180 * Random.Range(0, 2), 180 * Random.Range(0, 2), 90 * Random.Range(0, 4)));
                if (quaternion.eulerAngles != Vector3.zero)
                    break;
            }
            // The step-2 distractor text and every button's first child share this rotation.
            m_exampleText2.GetComponent<RectTransform>().localRotation = quaternion;

            // Index of the correct button: the only one whose letters are reset to identity
            // rotation and the only one wired to ClickCorrectAnswers.
            int problemTextNum = Random.Range(0, m_problemButton.Length);

            //회전값 설정
            List<int> rotationNumber = new List<int>();
            // A shuffled order of the rotation sets gives each button a different set. Button i
            // uses set rotationNumber[i], so there must be no more buttons than sets.
            int num2 = rotationValue.Count;
            int[] ar = Enumerable.Range(0, num2).ToArray();
            for (int i = 0; i < num2; i++)
            {
                int randomNum = Random.Range(i, num2);
                int tmp = ar[randomNum];
                ar[randomNum] = ar[i];
                ar[i] = tmp;
            }
            for (int i = 0; i < num2; i++)
            {
                rotationNumber.Add(ar[i]);
            }

            for (int i = 0; i < m_problemButton.Length; i++)
            {
                ProblemButton problemButton = m_problemButton[i].GetComponent<ProblemButton>();
                m_problemButton[i].transform.GetChild(0).GetComponent<RectTransform>().localRotation = quaternion;
                problemButton.SetTextRotation(rotationValue[rotationNumber[i]]);
                problemButton.SetTextSize(m_length);

                // Writes one letter into each child of the first child, so each button needs at
                // least as many letter children as the word has letters.
                for (int j = 0; j < m_problem[num].Length; j++)
                {
                    m_problemButton[i].transform.GetChild(0).GetChild(j).GetComponent<Text>().text = m_problem[num].Substring(j, 1);

                    if (problemTextNum == i)
                        m_problemButton[i].transform.GetChild(0).GetChild(j).GetComponent<RectTransform>().localRotation = Quaternion.identity;
                }

                // Old listeners are removed first because the same buttons are reused from the
                // previous question.
                m_problemButton[i].onClick.RemoveAllListeners();

                if (problemTextNum == i)
                {
                    m_problemButton[i].onClick.AddListener(() => { ClickCorrectAnswers(problemButton); });
                }
                else
                {
                    m_problemButton[i].onClick.AddListener(() => { ClickWrongAnswer(problemButton); });
                }
            }
        }

        /// <summary>
        /// Adds 10 points capped at 100 (for example, 95 becomes 100), then locks every button so
        /// the answer counts only once before StartNewGame moves on.
        /// </summary>
        public void ClickCorrectAnswers(ProblemButton problemButton)//정답 선택
        {
            Debug.Log("CorrectAnswers");
            //문제 답을 맞추면 점수 10점씩 추가(로컬에 저장된 게임 최종 점수)
            m_totalScore += 10;
            if (m_totalScore > 100)
                m_totalScore = 100;

            m_plusScore++;
            BraviRel.SoundManager.Instance.SetNationalFlagGame(BraviRel.SoundManager.NationalFlagGame.Success);

            for (int i = 0; i < m_problemButton.Length; i++)
            {
                m_problemButton[i].onClick.RemoveAllListeners();
                m_problemButton[i].interactable = false;
            }

            problemButton.SetCorrectAnswersObj();

            // Advancing here makes StartNewGame pick the next question.
            m_gameCount++;
            m_playCount++;

            StartCoroutine(StartNewGame());
        }

        /// <summary>
        /// Waits 0.5 s, hides the drawing view and both step panels, waits another 0.5 s, then
        /// starts the question at m_gameCount.
        /// </summary>
        IEnumerator StartNewGame()
        {
            yield return m_wait;
            yield return m_wait;
            m_step2.SetActive(false);

            m_wordGameCamera.SetActive(false);
            m_wordGameCanvas.SetActive(false);
            m_step1.SetActive(false);

            yield return m_wait;
            yield return m_wait;
            StartGame(m_gameCount);
        }

        /// <summary>
        /// Subtracts 5 points with a floor of 0 (for example, 3 becomes 0). The buttons keep their
        /// listeners, so each further wrong click costs another 5 until the correct one is chosen.
        /// </summary>
        public void ClickWrongAnswer(ProblemButton problemButton)//오답 선택
        {
            Debug.Log("WrongAnswer");
            //문제 답을 못맞추면 점수 5점씩 차감(로컬에 저장된 게임 최종 점수)
            m_totalScore -= 5;
            if (m_totalScore < 0)
                m_totalScore = 0;

            m_minusScore++;
            BraviRel.SoundManager.Instance.SetNationalFlagGame(BraviRel.SoundManager.NationalFlagGame.Fail);

            problemButton.SetWrongAnswerObj();
        }
        /// <summary>
        /// Ends draw time so Update no longer shows the drawing view again, and switches from step
        /// 1 to step 2.
        /// </summary>
        public void ClickStartProblem()//다음버튼 클릭
        {
            BraviRel.SoundManager.Instance.SetNationalFlagGame(BraviRel.SoundManager.NationalFlagGame.Click);
            m_isDrawTime = false;
            m_wordGameCamera.SetActive(false);
            m_wordGameCanvas.SetActive(false);
            m_step1.SetActive(false);
            m_step2.SetActive(true);
        }

        /// <summary>
        /// In this class, the click only plays the click sound.
        /// </summary>
        public void ClickClearCavas()//다시 쓰기 버튼
        {
            BraviRel.SoundManager.Instance.SetNationalFlagGame(BraviRel.SoundManager.NationalFlagGame.Click);
        }

        /// <summary>
        /// Sets the flag read through GameButtonClick; it stays set until the next OnEnable.
        /// </summary>
        public void ButtonClick()
        {
            m_isButtonClick = true;
        }
    }
}
