/*
 * Runs a training session against the server: it fetches the user's playlist, or builds, uploads
 * and re-fetches one when none exists, then turns the playlist and a four-digit set/order code
 * into the next game. SetTrainingGame fills parallel lists of game and mental codes and requests
 * player data. DataCallBack then raises both static events and switches the panel texts.
 * StartTrainingGame launches the game at m_order and UploadTrainingResults sends its results.
 * CallbackUploadGameData advances m_order and starts the next game or opens feedback, so
 * SetTrainingGame must run before a game is started or uploaded.
 */
using BraviRel;
using BraviRel_Main;
using CyreNex;
using static CyreNex.Mflag_DB;

using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Collections.Generic;

namespace BraviRel
{
    /// <summary>
    /// 트레이닝 매니저
    /// </summary>
    public class BraviRelTrainingManager : MonoBehaviour
    {
        /// <summary>
        /// 트레이닝 매니저 인스턴스(싱글톤)
        /// </summary>
        public static BraviRelTrainingManager instance;

        // 마지막 순서인지 아닌지에 대한 불값
        private bool m_isLastOrder;
        // 현재 순서를 정수형으로 표시한 값
        private int m_order;

        // 세트가 시작될 유저가 불러올 문구
        [SerializeField]
        private GameObject m_importText;
        // 세트가 시작될 시작 문구
        [SerializeField]
        private GameObject m_startText;
        // 피드백 확인 보기 버튼
        [SerializeField]
        private Button m_feedbackCheckButton;

        // 로그인시 데이터를 받아온 상태인지 아닌지에 대한 bool 값
        private bool m_isDownloadData;

        // 회차 표시를 위한 스트링
        private readonly string m_turnString = "회차 ";
        // 순서 표시를 위한 스트링
        private readonly string m_orderString = "번째 게임부터 시작합니다.";

        // 세트값
        private int m_set = 1;

        /// <summary>
        /// Two-digit game codes, one per playlist entry, indexed by m_order; m_mental holds the
        /// matching mental code at the same index. SetTrainingGame refills both.
        /// </summary>
        private List<string> m_game = new List<string>();
        //게임별 마음상태리스트
        private List<string> m_mental = new List<string>();

        /// <summary>
        /// 트레이닝 시작할때 텍스트를 바꿔주는 이벤트
        /// </summary>
        public static event RecurrenceInformationTextEvent OnRecurrenceInformationText;


        /// <summary>
        /// 트레이닝 세트 설정 이벤트 핸들러
        /// </summary>
        /// <param name="contents"></param>
        public delegate void SetTrainingGameEventHandler(string contents);
        /// <summary>
        /// 트레이닝 세트 설정 이벤트
        /// </summary>
        public static event SetTrainingGameEventHandler OnSetTrainingGame;

        /// <summary>
        /// Carries the text that DataCallBack passes on: the round text built in SetTrainingGame,
        /// which the player data download hands back.
        /// </summary>
        public delegate void RecurrenceInformationTextEvent(string recurrenceInformation);


        /// <summary>
        /// Awake함수 재정의 함수
        /// -각종 초기화 진행-
        /// </summary>
        public void Awake()
        {
            // Stores this component in the static field so other code reaches it through instance;
            // if several exist, the one whose Awake ran last is kept.
            instance = this;
        }

        /// <summary>
        /// 수정된 마지막 순서 알려주는 프로퍼티
        /// </summary>
        public bool SetLastOrder
        {
            // Write-only; CallbackDownloadPlaylist and SetTrainingGame read the flag, and
            // SetTrainingGame clears it after using it.
            set { m_isLastOrder = value; }
        }

        /// <summary>
        /// 수정된 순서 알려주는 프로퍼티
        /// </summary>
        public int SetOrder
        {
            // Write-only; SetTrainingGame overwrites m_order whenever it receives a non-empty
            // order code, so a value set here only lasts when the code is empty.
            set { m_order = value; }
        }

        /// <summary>
        /// 데이터 다운로드 했는지 알려주는 프로퍼티
        /// </summary>
        public bool GetConfirmDownload
        {
            // Becomes true in DataCallBack once player data has arrived; nothing here resets it.
            get { return m_isDownloadData; }
        }

        /// <summary>
        /// OnEnable함수 재정의 함수
        /// </summary>
        private void OnEnable()
        {
        }

        /// <summary>
        /// OnDisable함수 재정의 함수
        /// - 패널이 보이지 않을때 안내 문구를 초기 상태로 돌려주는 함수 -
        /// </summary>
        private void OnDisable()
        {
            // Returns the panel to its waiting state; DataCallBack makes the opposite swap when
            // data arrives.
            m_importText.SetActive(true);
            m_startText.SetActive(false);
        }

        /// <summary>
        /// 서버에서 플레이리스트를 다운로드 해주는 함수
        /// </summary>
        public void DownloadPlaylist(bool isStart)
        {
            // 서버에 플레이리스트가 존재하는가?
            BraviRelDBManager.Instance.ConnectDB_DownloadPlaylist(mFlag.DownloadPlaylist, DataManagementManager.Instance.GetUserID, CallbackDownloadPlaylist);
        }

        /// <summary>
        /// 서버에 플레이리스트가 있는지 확인 하는 함수
        /// </summary>
        /// <param name="req">요청(flag)</param>
        /// <param name="list">유저의 다운로드 정보</param>
        private void CallbackDownloadPlaylist(bool req, string list, string order)
        {
            // Logs the raw reply before it is parsed.
            Debug.Log("req : " + req);
            Debug.Log("list : " + list);
            Debug.Log("order : " + order);

            // No playlist on the server: a new one is built and uploaded, and
            // RequestUploadPlaylist re-downloads it so this callback runs again with req true.
            if (req == false)
            {
                // 트레이닝 리스트를 업로드 하고
                //이전 트레이닝 기록은 없고 처음 시작하는 유저이다
                CreatePlayList();
            }
            else
            {
                // order값이 빈스트링이 아니면
                if (order != string.Empty)
                {
                    // The order code is four digits, set then zero-based game position, so it must
                    // hold at least four characters or Substring throws. It marks the last played
                    // game, so the position is moved one ahead: "0307" becomes "0308", keeping the
                    // set.
                    int goOrder = int.Parse(order.Substring(2, 2));

                    order = string.Format("{0:00}", int.Parse(order.Substring(0, 2))) + string.Format("{0:00}", goOrder + 1);
                }

                if (order != string.Empty)
                {
                    // The set comes from the advanced code, e.g. 3 from "0308".
                    m_set = int.Parse(order.Substring(0, 2));
                }

                // 모든 횟수를 끝냈다
                if (m_isLastOrder == false)
                {
                    if (order != string.Empty)
                    {
                        // Checks whether the advanced position has moved past the end of the
                        // playlist.
                        int goOrder = int.Parse(order.Substring(2, 2));

                        // With 18 game kinds the last index is 17, so an advanced code of "0318"
                        // means the set is finished: a fresh playlist is built and this callback
                        // returns, to be called again after the upload with m_isLastOrder true.
                        if (goOrder > DataManagementManager.Instance.GetTotalGameKind - 1)
                        {
                            m_isLastOrder = true;
                            // 트레이닝 리스트를 업로드 하고
                            CreatePlayList();
                            return;
                        }
                    }
                }
                else
                {
                    // After a finished set the next one starts at position 00, e.g. m_set 3 gives
                    // "0400"; SetTrainingGame then reads set 4, position 0 and clears the flag.
                    order = string.Format("{0:00}", m_set + 1) + "00";
                }

                // 빈값이면 다음 세트와 게임코드를 리턴한다
                if (order == string.Empty)
                {
                    // 마지막 00은 다음 세트의 시작 인덱스
                    order = string.Format("{0:00}", m_set) + "00";
                }

                // By this point order holds "SSOO": the advanced code, the next set at 00, or,
                // when the server sent no order, the current set at 00 (for example "0100" with
                // the initial m_set).
                SetTrainingGame(list, order);
            }
        }

        /// <summary>
        /// 트레이닝 리스트 생성해주는 함수
        /// </summary>
        private void CreatePlayList()
        {
            // orderList and trainingList are parallel, a game index and a mental code per slot;
            // result receives the joined four-digit strings.
            List<int> orderList = new List<int>();
            List<int> trainingList = new List<int>();
            List<string> result = new List<string>();

            int mentalKind = DataManagementManager.Instance.GetMentalGameKind;
            int[] mentalValue = Enumerable.Range(0, mentalKind).ToArray();
            for (int i = 0; i < mentalKind; i++)
            {
                // Fisher–Yates shuffle: Random.Range with ints excludes its upper bound, so each
                // slot swaps with a random slot from itself to the end, giving a random order of
                // 0..mentalKind-1.
                int swapIndex = UnityEngine.Random.Range(i, mentalKind);
                int tempValue = mentalValue[swapIndex];
                mentalValue[swapIndex] = mentalValue[i];
                mentalValue[i] = tempValue;
            }

            int cognitiveKind = DataManagementManager.Instance.GetCognitiveGameKind;
            int[] cognitiveValue = Enumerable.Range(0, cognitiveKind).ToArray();
            for (int i = 0; i < cognitiveValue.Length; i++)
            {
                // Cognitive games get the same shuffle over their own index range.
                int swapIndex = UnityEngine.Random.Range(i, cognitiveValue.Length);
                int tempValue = cognitiveValue[swapIndex];
                cognitiveValue[swapIndex] = cognitiveValue[i];
                cognitiveValue[i] = tempValue;
            }
            //중복제거를 위해 파트넘버 먼저
            int[] partNum = cognitiveValue.ToArray();
            //인지게임 마음상태인덱스 섞기
            for (int i = 0; i < cognitiveValue.Length; i++)
            {
                // Shuffled again after the copy into partNum, so the two halves of cogn are
                // independent orders and each cognitive game appears once in each half.
                int swapIndex = UnityEngine.Random.Range(i, cognitiveValue.Length);
                int tempValue = cognitiveValue[swapIndex];
                cognitiveValue[swapIndex] = cognitiveValue[i];
                cognitiveValue[i] = tempValue;
            }
            // cogn holds twice the cognitive kind count, e.g. 3 kinds give 6 entries such as
            // 2,0,1,1,2,0.
            int[] cogn = partNum.Concat(cognitiveValue).ToArray();
            // Counts cognitive entries inserted so far; it both selects the next cogn entry and
            // shifts the insertion index past earlier inserts.
            int num = 0;

            int totalGameKind = DataManagementManager.Instance.GetTotalGameKind;
            // 트레이닝 리스트 만들기
            for (int i = 0; i < mentalValue.Length; i++)
            {
                // First pass: each mental game once, with mental codes cycling 0, 1, 2 by slot.
                orderList.Add(mentalValue[i]);
                trainingList.Add(i % 3);
            }

            for (int i = 0; i < mentalKind; i++)
            {
                // Reshuffles for a second pass; the first pass already copied its values into
                // orderList, so it is unaffected.
                int swapIndex = UnityEngine.Random.Range(i, mentalKind);
                int tempValue = mentalValue[swapIndex];
                mentalValue[swapIndex] = mentalValue[i];
                mentalValue[i] = tempValue;
            }

            for (int i = 0; i < mentalValue.Length; i++)
            {
                // After this pass orderList holds two entries per mental game, e.g. 12 for 6
                // kinds.
                orderList.Add(mentalValue[i]);
                trainingList.Add(i % 3);
            }

            // Number of mental slots between cognitive inserts, by integer division: 12 mental
            // slots and 6 cogn entries give 2. The cognitive kind count must be positive for this
            // division.
            int term = orderList.Count / cogn.Length;

            // num2 freezes the count before inserts, so the loop walks only the original mental
            // slots. With term 2 and 12 slots, inserts happen at i = 2,4,6,8,10 into indices
            // 2,5,8,11,14, giving the pattern M M C M M C … and 17 entries.
            for (int i = 0, num2 = orderList.Count; i < num2; i++)
            {
                if (i % term == 0 && i != 0)
                {
                    // Cognitive games are numbered after mental games by adding the mental kind
                    // count, and carry mental code 0.
                    orderList.Insert(i + num, cogn[num] + mentalValue.Length);
                    trainingList.Insert(i + num, 0);
                    num++;
                }
            }

            // Appends at most one more cognitive entry when the length still differs from the
            // total, e.g. 17 becomes 18 with cogn[5].
            if (orderList.Count != totalGameKind)
            {
                orderList.Add(cogn[num] + mentalValue.Length);
                trainingList.Add(0);
            }

            for (int i = 0; i < orderList.Count; i++)
            {
                // Two digits each, game then mental code: game 7 with code 2 becomes "0702", the
                // layout SetTrainingGame reads back.
                result.Add(string.Format("{0:00}", orderList[i]) + string.Format("{0:00}", trainingList[i]));
            }

            // 인터넷이 연결되어있지 않다면
            if (BraviRelNetwork.BraviRelNetworkManager.Instance.CheckInternet() == false)
            {
                // Offline, the playlist is not uploaded, so no callback follows and the session
                // flow stops here.
                return;
            }

            // 서버에 업로드
            string playList = DataManagementManager.Instance.GetUserID + ":";
            // Builds "userID:GGMM/GGMM/…" with no slash before the first entry or after the last.
            for (int i = 0; i < result.Count; i++)
            {
                if (i != 0)
                {
                    playList += "/";
                }
                playList += result[i];
            }

            // RequestUploadPlaylist handles the reply.
            BraviRelDBManager.Instance.ConnectDB_UploadPlaylist(mFlag.UploadPlaylist, playList, RequestUploadPlaylist);
        }

        /// <summary>
        /// 재생 리스트에 대한 요청에 대한 응답값
        /// </summary>
        /// <param name="req"></param>
        public void RequestUploadPlaylist(bool req)
        {
            // On success the playlist is downloaded again so CallbackDownloadPlaylist parses the
            // server copy; on failure nothing further happens.
            if (req == true)
            {
                BraviRelDBManager.Instance.ConnectDB_DownloadPlaylist(mFlag.DownloadPlaylist, DataManagementManager.Instance.GetUserID, CallbackDownloadPlaylist);
            }
            else
            {
                // 인터넷이 연결되지 않았다
            }
        }

        /// <summary>
        /// 트레이닝 게임 세팅
        /// </summary>
        /// <param name="game">게임 리스트</param>
        /// <param name="order">순서</param>
        public void SetTrainingGame(string game, string order)
        {
            // Each entry must be at least four characters, game code then mental code, as
            // CreatePlayList writes them.
            string[] entries = game.Split('/');

            // After a finished set, position defaults to 0 and the set is kept unless the code
            // gives a new one; the flag is then cleared so the next download takes the normal
            // path.
            if (m_isLastOrder == true)
            {
                m_order = 0;

                if (order != string.Empty)
                {
                    m_order = int.Parse(order.Substring(2, 2));
                    m_set = int.Parse(order.Substring(0, 2));
                }

                m_isLastOrder = false;
            }
            else if (order != string.Empty)
            {
                // With no order code and no finished set, m_order and m_set keep their earlier
                // values, such as one given through SetOrder.
                m_order = int.Parse(order.Substring(2, 2));
                m_set = int.Parse(order.Substring(0, 2));
            }

            // Cleared first so a repeated call replaces, rather than appends to, the lists that
            // StartTrainingGame indexes.
            m_game.Clear();
            m_mental.Clear();

            for (int i = 0; i < entries.Length; i++)
            {
                // Codes stay strings and are parsed when used, e.g. "0702" gives "07" and "02".
                m_game.Add(entries[i].Substring(0, 2));
                m_mental.Add(entries[i].Substring(2, 2));

            }

            StringBuilder recurrenceInformationBuilder = new StringBuilder();
            // Builds the start message from the set and the one-based position: m_set 2 and
            // m_order 4 give "2회차 5번째 게임부터 시작합니다.".
            recurrenceInformationBuilder.Append(m_set);
            recurrenceInformationBuilder.Append(m_turnString);
            recurrenceInformationBuilder.Append(m_order + 1);
            recurrenceInformationBuilder.Append(m_orderString);

            // Logs a time stamp for the request.
            Debug.Log("!!!! " + Time.realtimeSinceStartup);
            // The round text is passed to the download call, which hands it back as contentsData
            // once the player data is loaded.
            BraviRelDBManager.Instance.ConnectDB_DownloadPlayerData(DataManagementManager.Instance.GetUserID, order, recurrenceInformationBuilder.ToString(), DataCallBack);
        }

        /// <summary>
        /// Runs when the player data download finishes; req is not checked, so both events fire and
        /// the panel switches whatever the result.
        /// </summary>
        private void DataCallBack(bool req, string contentsData)
        {
            // Static events are null without subscribers, hence the checks here and below.
            if (OnSetTrainingGame != null)
            {
                OnSetTrainingGame(contentsData);
            }

            // Hides the waiting text and shows the start text; OnDisable swaps them back.
            m_importText.SetActive(false);
            m_startText.SetActive(true);

            // The feedback button is hidden during the first set and shown from set 2 on.
            if (m_set <= 1)
            {
                m_feedbackCheckButton.gameObject.SetActive(false);
            }
            else
            {
                m_feedbackCheckButton.gameObject.SetActive(true);
            }

            if (OnRecurrenceInformationText != null)
            {
                OnRecurrenceInformationText(contentsData);
            }

            // Read through GetConfirmDownload.
            m_isDownloadData = true;
        }

        /// <summary>
        /// 트레이닝 게임 시작 함수
        /// </summary>
        public void StartTrainingGame()
        {
            Debug.Log("================");
            // Needs SetTrainingGame to have filled the lists and m_order to be within them; "07"
            // parses to 7.
            int gameCode = int.Parse(m_game[m_order]);
            int mentalCode = int.Parse(m_mental[m_order]);

            // Easy is kept when GetPlayerData is empty.
            int difficulty = (int)SingleGameData.DifficultyCode.easy;

            Debug.Log("================");


            // Difficulty follows element 4 of the last player data entry: 70 or more is hard, 50
            // to 69 normal, below 50 easy, e.g. 65 gives normal.
            if(BraviRelDBManager.Instance.GetPlayerData.Count != 0 && BraviRelDBManager.Instance.GetPlayerData.Keys.Last() != null)
            {
                string findGameKey = BraviRelDBManager.Instance.GetPlayerData.Keys.Last();

                if (int.Parse(BraviRelDBManager.Instance.GetPlayerData[findGameKey][4]) >= 70)
                {
                    difficulty = (int)SingleGameData.DifficultyCode.hard;
                }
                else if(int.Parse(BraviRelDBManager.Instance.GetPlayerData[findGameKey][4]) >= 50)
                {
                    difficulty = (int)SingleGameData.DifficultyCode.normal;
                }
                else
                {
                    difficulty = (int)SingleGameData.DifficultyCode.easy;
                }
            }
            Debug.Log("================");

            Debug.Log("================");
            // Stored in the shared game data, which UploadTrainingResults reads back for
            // difficulty and mental code.
            DataManagementManager.Instance.GetSingleGameData.SetGameCode = gameCode;
            DataManagementManager.Instance.GetSingleGameData.SetMentalCode = mentalCode;
            DataManagementManager.Instance.GetSingleGameData.SetDifficultyCode = difficulty;
            Debug.Log("================");

            // 게임 시작
            BraviRelButtonManager_Main.Instance.TrainingGameStartButtonClick(gameCode, mentalCode, difficulty);
        }

        /// <summary>
        /// 트레이닝 결과를 다시 DB에 올려주는 함수
        /// </summary>
        public void UploadTrainingResults()
        {
            // Server record, colon-separated: user, time placeholder, set/position code, game
            // code, difficulty, mental name, total score, average mental, per-game counts, graph
            // values.
            StringBuilder sb = new StringBuilder();

            sb.Append(DataManagementManager.Instance.GetUserID);
            sb.Append(":");
            sb.Append(" "); // Time
            sb.Append(":");
            // Uses the current m_order, not yet advanced: set 2, position 5 gives "0205".
            sb.Append(string.Format("{0:00}", m_set) + string.Format("{0:00}", m_order));
            sb.Append(":");
            sb.Append(m_game[m_order]);
            sb.Append(":");
            sb.Append(DataManagementManager.Instance.GetSingleGameData.GetDifficultyCode);
            sb.Append(":");
            // Mental codes outside the three names append nothing, leaving an empty field.
            switch (DataManagementManager.Instance.GetSingleGameData.GetMentalCode)
            {
                case (int)BraviRel_Main.SingleGameData.MentalCode.focus:
                    sb.Append(BraviRel_Main.SingleGameData.MentalCode.focus.ToString());
                    break;

                case (int)BraviRel_Main.SingleGameData.MentalCode.meditation:
                    sb.Append(BraviRel_Main.SingleGameData.MentalCode.meditation.ToString());
                    break;

                case (int)BraviRel_Main.SingleGameData.MentalCode.zen:
                    sb.Append(BraviRel_Main.SingleGameData.MentalCode.zen.ToString());
                    break;
            }
            sb.Append(":");
            sb.Append(GameManager.Instance.GetGameScore.GetTotalGameScore);
            sb.Append(":");
            sb.Append(GameManager.Instance.GetGameScore.GetAverageMental);
            sb.Append(":");

            // Three counts joined by '!', e.g. "12!3!1"; games other than these three leave the
            // field empty.
            if (int.Parse(m_game[m_order]).Equals((int)GameManager.GameCode.ShootingGame))
            {
                sb.Append(GameManager.Instance.GetGameScore.GetShootingGameGood);
                sb.Append("!");
                sb.Append(GameManager.Instance.GetGameScore.GetShootingGameBad);
                sb.Append("!");
                sb.Append(GameManager.Instance.GetGameScore.GetShootingGameMiss);

                Debug.Log("사격 게임");
                Debug.Log("GO : " + GameManager.Instance.GetGameScore.GetShootingGameGood);
                Debug.Log("NOGO : " + GameManager.Instance.GetGameScore.GetShootingGameBad);
                Debug.Log("MISS : " + GameManager.Instance.GetGameScore.GetShootingGameMiss);
            }
            else if (int.Parse(m_game[m_order]).Equals((int)GameManager.GameCode.NationalFlagGame))
            {
                sb.Append(GameManager.Instance.GetGameScore.GetNationalFlagGameSuccessCount);
                sb.Append("!");
                sb.Append(GameManager.Instance.GetGameScore.GetNationalFlagGameScoresFailCount);
                sb.Append("!");
                sb.Append(GameManager.Instance.GetGameScore.GetNationalFlagGamePlayCount);

                Debug.Log("국기 게임");
                Debug.Log("SUCCESS : " + GameManager.Instance.GetGameScore.GetNationalFlagGameSuccessCount);
                Debug.Log("MISS : " + GameManager.Instance.GetGameScore.GetNationalFlagGameScoresFailCount);
                Debug.Log("총 플레이 수 : " + GameManager.Instance.GetGameScore.GetNationalFlagGamePlayCount);
            }
            else if (int.Parse(m_game[m_order]).Equals((int)GameManager.GameCode.WordGame))
            {
                sb.Append(GameManager.Instance.GetGameScore.GetWordGameGood);
                sb.Append("!");
                sb.Append(GameManager.Instance.GetGameScore.GetWordGameMiss);
                sb.Append("!");
                sb.Append(GameManager.Instance.GetGameScore.GetWordGamePlayCount);

                Debug.Log("글자 게임");
                Debug.Log("SUCCESS : " + GameManager.Instance.GetGameScore.GetWordGameGood);
                Debug.Log("MISS : " + GameManager.Instance.GetGameScore.GetWordGameMiss);
                Debug.Log("총 플레이 수 : " + GameManager.Instance.GetGameScore.GetWordGamePlayCount);
            }
            else
            {
                sb.Append(string.Empty);
            }



            sb.Append(":");
            // Graph values joined by '/', with none after the last; an empty list leaves the field
            // empty.
            for (int i = 0; i < GameManager.Instance.GetGameScore.GetGraphData.Count; i++)
            {
                sb.Append(GameManager.Instance.GetGameScore.GetGraphData[i]);
                if (i != GameManager.Instance.GetGameScore.GetGraphData.Count - 1)
                {
                    sb.Append("/");
                }
            }
            

            // Second record with the same fields joined by '_', without user and time, handed to
            // SavaPlayerData.
            StringBuilder playerDataBuilder = new StringBuilder();

            // Records the current set on the shared data manager.
            DataManagementManager.Instance.SetUserSet = m_set;

            playerDataBuilder.Append(string.Format("{0:00}", m_set) + string.Format("{0:00}", m_order));
            playerDataBuilder.Append("_");
            playerDataBuilder.Append(m_game[m_order]);
            playerDataBuilder.Append("_");
            playerDataBuilder.Append(DataManagementManager.Instance.GetSingleGameData.GetDifficultyCode.ToString());
            playerDataBuilder.Append("_");
            switch (DataManagementManager.Instance.GetSingleGameData.GetMentalCode)
            {
                case (int)BraviRel_Main.SingleGameData.MentalCode.focus:
                    playerDataBuilder.Append(BraviRel_Main.SingleGameData.MentalCode.focus.ToString());
                    break;

                case (int)BraviRel_Main.SingleGameData.MentalCode.meditation:
                    playerDataBuilder.Append(BraviRel_Main.SingleGameData.MentalCode.meditation.ToString());
                    break;

                case (int)BraviRel_Main.SingleGameData.MentalCode.zen:
                    playerDataBuilder.Append(BraviRel_Main.SingleGameData.MentalCode.zen.ToString());
                    break;
            }
            playerDataBuilder.Append("_");
            playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetTotalGameScore);
            playerDataBuilder.Append("_");
            playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetAverageMental);
            playerDataBuilder.Append("_");

            if (int.Parse(m_game[m_order]).Equals((int)GameManager.GameCode.ShootingGame))
            {
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetShootingGameGood);
                playerDataBuilder.Append("!");
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetShootingGameBad);
                playerDataBuilder.Append("!");
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetShootingGameMiss);

                Debug.Log("사격 게임");
                Debug.Log("GO : " + GameManager.Instance.GetGameScore.GetShootingGameGood);
                Debug.Log("NOGO : " + GameManager.Instance.GetGameScore.GetShootingGameBad);
                Debug.Log("MISS : " + GameManager.Instance.GetGameScore.GetShootingGameMiss);
            }
            else if (int.Parse(m_game[m_order]).Equals((int)GameManager.GameCode.NationalFlagGame))
            {
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetNationalFlagGameSuccessCount);
                playerDataBuilder.Append("!");
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetNationalFlagGameScoresFailCount);
                playerDataBuilder.Append("!");
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetNationalFlagGamePlayCount);

                Debug.Log("국기 게임");
                Debug.Log("SUCCESS : " + GameManager.Instance.GetGameScore.GetNationalFlagGameSuccessCount);
                Debug.Log("MISS : " + GameManager.Instance.GetGameScore.GetNationalFlagGameScoresFailCount);
                Debug.Log("총 플레이 수 : " + GameManager.Instance.GetGameScore.GetNationalFlagGamePlayCount);
            }
            else if (int.Parse(m_game[m_order]).Equals((int)GameManager.GameCode.WordGame))
            {
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetWordGameGood);
                playerDataBuilder.Append("!");
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetWordGameMiss);
                playerDataBuilder.Append("!");
                playerDataBuilder.Append(GameManager.Instance.GetGameScore.GetWordGamePlayCount);

                Debug.Log("글자 게임");
                Debug.Log("SUCCESS : " + GameManager.Instance.GetGameScore.GetWordGameGood);
                Debug.Log("MISS : " + GameManager.Instance.GetGameScore.GetWordGameMiss);
                Debug.Log("총 플레이 수 : " + GameManager.Instance.GetGameScore.GetWordGamePlayCount);
            }
            else
            {
                playerDataBuilder.Append(string.Empty);
            }

            // Saved before the upload starts, so it does not wait on the server reply.
            BraviRelDBManager.Instance.SavaPlayerData(playerDataBuilder.ToString());

            // CallbackUploadGameData moves on to the next game.
            BraviRelDBManager.Instance.ConnectDB_UploadGameData(mFlag.UploadGameData, sb.ToString(), CallbackUploadGameData);
        }

        /// <summary>
        /// req is not checked: the position advances whether or not the upload succeeded.
        /// </summary>
        private void CallbackUploadGameData(bool req)
        {
            m_order++;

            // Resets the total score so the next game's record starts from 0.
            GameManager.Instance.GetGameScore.SetTotalGameScore = 0;

            // With 18 game kinds, finishing position 17 makes m_order 18 and opens feedback;
            // otherwise the next game starts at once.
            if (m_order >= DataManagementManager.Instance.GetTotalGameKind)
            {
                BraviRelButtonManager_Main.Instance.SetFeedback();

                Debug.Log("Training End");
            }
            else
            {
                StartTrainingGame();
            }
        }
    }
}
