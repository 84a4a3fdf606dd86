/*
 * Loads the stored records of one player when the feedback screen is enabled and pushes the
 * results out through static events that the page components can listen to. It finds the player
 * code from the database keys, gathers six string fields per game record, then totals the
 * mental-state and per-game values, halving each sum, and raises one string event per figure and
 * one list event per category. A grand total built from those halved sums feeds the overall score.
 * Afterwards only the first page stays visible, and `SetFeedbackPage`, hooked to a button event
 * while enabled, swaps the visible page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CyreNex;

namespace BraviRel
{
    public class FeedbackPageManager : MonoBehaviour
    {
        #region Attributes
        /// <summary>
        /// Pages indexed by the `UpdateFeedbackTypeButton.UpdateButtonType` value passed to
        /// `SetFeedbackPage`, so their order must match that enum; page 0 is shown after loading.
        /// </summary>
        [SerializeField]
        private GameObject[] m_feedbackPage;
        /// <summary>
        /// The page currently shown; compared by reference in `SetFeedbackPage` to skip a switch to
        /// the same page.
        /// </summary>
        private GameObject m_nowFeedbackPage;
        public enum MentalList
        {
            focus, meditation, zen
        }
        /// <summary>
        /// These lists are cleared and refilled on every enable and handed to listeners by
        /// reference, so a listener holding one sees it change on the next load.
        /// </summary>
        private List<int> m_focusData = new List<int>();
        private List<int> m_meditation = new List<int>();
        private List<int> m_zen = new List<int>();
        private List<int> m_flagGame = new List<int>();
        private List<int> m_shootingGame = new List<int>();
        private List<int> m_wordGame = new List<int>();
        public delegate void FeedbackEvent(string data);
        public static event FeedbackEvent OnFocusAVE;
        public static event FeedbackEvent OnMeditationAVE;
        public static event FeedbackEvent OnZenAVE;
        public static event FeedbackEvent OnNationalFlagGameScoreAVE;
        public static event FeedbackEvent OnNationalFlagGameAVE;
        public static event FeedbackEvent OnNationalFlagGameSuccess;
        public static event FeedbackEvent OnNationalFlagGameMiss;
        public static event FeedbackEvent OnNationalFlagGameNum;
        public static event FeedbackEvent OnShootingGameScoreAVE;
        public static event FeedbackEvent OnShootingGameAVE;
        public static event FeedbackEvent OnShootingGameGo;
        public static event FeedbackEvent OnShootingGameNogo;
        public static event FeedbackEvent OnShootingGameMiss;
        public static event FeedbackEvent OnWordGameScoreAVE;
        public static event FeedbackEvent OnWordGameAVE;
        public static event FeedbackEvent OnWordGameSuccess;
        public static event FeedbackEvent OnWordGameMiss;
        public static event FeedbackEvent OnWordGameNum;
        public static event FeedbackEvent OnAllAVE;
        public delegate void FeedbackListEvent(List<int> data);
        public static event FeedbackListEvent OnFocusList;
        public static event FeedbackListEvent OnMeditationList;
        public static event FeedbackListEvent OnZenList;
        public static event FeedbackListEvent OnNationalFlagGameScoreList;
        public static event FeedbackListEvent OnShootingGameScoreList;
        public static event FeedbackListEvent OnWordGameScoreList;

        /// <summary>
        /// Offsets of fields inside one six-string record, not a set of distinct values: `Mental`
        /// and `GameLength` share offset 2, and the game names reuse 3 to 5. Only `Mental`,
        /// `Score`, `Average` and `Count` are used as offsets here.
        /// </summary>
        public enum DataName
        {
            Mental = 2,

            GameLength = 2,
            Score = 3,
            Average = 4,
            Count = 5,

            GameCode = 6,
            ImpulseControlGame = 3,
            WorkingMemoryGame = 4,
            SpaceCognitiveGame = 5
        }
        #endregion

        #region Characteristics
        private void OnEnable()
        {
            // Subscribed on enable and removed in `OnDisable`; when the early return below
            // disables the object, `OnDisable` runs and removes it again.
            UpdateFeedbackTypeButton.OnButtonClick += SetFeedbackPage;

            // Switching every page off and back on runs the `OnEnable` of components on the pages
            // before the events below are raised.
            for (int i = 0; i < m_feedbackPage.Length; i++)
            {
                m_feedbackPage[i].SetActive(false);
            }
            for (int i = 0; i < m_feedbackPage.Length; i++)
            {
                m_feedbackPage[i].SetActive(true);
            }

            //불러오기 핵심 기능
            List<string> playerData = new List<string>();
            int scoreByGame = 0;
            List<string> recordKeys = new List<string>();
            int playerCode = 0;
            foreach (var item in BraviRelDBManager.Instance.GetPlayerData)
            {
                recordKeys.Add(item.Key);
            }
            // A key is read as two two-digit parts: characters 2-3 must be 11 and characters 0-1
            // then give the player code. If several keys match, the last one wins.
            for (int i = 0; i < recordKeys.Count; i++)
            {
                int pn = int.Parse(recordKeys[i].Substring(2, 2));
                if (pn == 11)
                {
                    playerCode = int.Parse(recordKeys[i].Substring(0, 2));
                }
            }
            // No matching key leaves the code at 0, so the screen hides itself and nothing is
            // loaded or raised.
            if (playerCode == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            DataManagementManager.Instance.SetFeedbackPageManagerUserSet = playerCode;

            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                // Keys are the player code and the record index, each zero-padded to two digits,
                // e.g. player 3, record 1 gives "0301". Every index below `GetTotalGameKind` must
                // exist in the data or the lookup throws.
                foreach (var item in BraviRelDBManager.Instance.GetPlayerData[string.Format("{0:00}", playerCode) + string.Format("{0:00}", i)])
                {
                    playerData.Add(item);
                }
            }
            for (int i = 0; i < playerData.Count; i++)
            {
                Debug.Log(playerData[i]);
            }
            Debug.Log("??????");
            int count = 0;
            //정신
            m_focusData.Clear();
            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                // The loops below expect every record to add exactly six strings, so record i
                // starts at i * 6; field 0 parses as a game code.
                int mental = int.Parse(playerData[i * 6]);

                // Only in the focus pass, a record is considered only when its field 0 parses to 2
                // or less before its mental name is checked.
                if (mental <= 2)
                {
                    if (playerData[i * 6 + (int)DataName.Mental].Equals(MentalList.focus.ToString()))
                    {
                        count += int.Parse(playerData[i * 6 + (int)DataName.Average]);
                        m_focusData.Add(int.Parse(playerData[i * 6 + (int)DataName.Average]));
                    }
                }
            }
            // Sums are halved and truncated to int, e.g. averages 70 and 85 give 155, then 77.5,
            // then "77"; halving a sum gives the mean of two matching records.
            if (OnFocusAVE != null)
                OnFocusAVE(((int)(count * 0.5f)).ToString());
            if (OnFocusList != null)
                OnFocusList(m_focusData);
            // `scoreByGame` gathers the same halved value from each of the six categories for the
            // overall score at the end.
            scoreByGame += (int)(count * 0.5f);

            //명상
            count = 0;
            m_meditation.Clear();
            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                if (playerData[(i * 6) + (int)DataName.Mental].Equals(MentalList.meditation.ToString()))
                {
                    count += int.Parse(playerData[(i * 6) + (int)DataName.Average]);
                    m_meditation.Add(int.Parse(playerData[(i * 6) + (int)DataName.Average]));
                }
            }
            if (OnMeditationAVE != null)
                OnMeditationAVE(((int)(count * 0.5f)).ToString());
            if (OnMeditationList != null)
                OnMeditationList(m_meditation);
            scoreByGame += (int)(count * 0.5f);

            //단전
            count = 0;
            m_zen.Clear();
            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                if (playerData[(i * 6) + (int)DataName.Mental].Equals(MentalList.zen.ToString()))
                {
                    count += int.Parse(playerData[(i * 6) + (int)DataName.Average]);
                    m_zen.Add(int.Parse(playerData[(i * 6) + (int)DataName.Average]));
                }
            }
            if (OnZenAVE != null)
                OnZenAVE(((int)(count * 0.5f)).ToString());
            if (OnZenList != null)
                OnZenList(m_zen);
            scoreByGame += (int)(count * 0.5f);

            //국가게임
            int scoreByFlagGame = 0;
            int countByFlagGame = 0;
            List<string> roundByFlagGame = new List<string>();
            m_flagGame.Clear();
            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                // Records are matched by field 0 against the game code; `Score` feeds the score
                // sum and list, `Average` the second sum, and the `Count` field is kept as a raw
                // string for the round parsing below.
                if (int.Parse(playerData[i * 6]).Equals((int)BraviRel_Main.GameManager.GameCode.NationalFlagGame))
                {
                    scoreByFlagGame += int.Parse(playerData[(i * 6) + (int)DataName.Score]);
                    countByFlagGame += int.Parse(playerData[(i * 6) + (int)DataName.Average]);
                    m_flagGame.Add(int.Parse(playerData[(i * 6) + (int)DataName.Score]));
                    roundByFlagGame.Add(playerData[(i * 6) + (int)DataName.Count]);
                }
            }
            if (OnNationalFlagGameScoreAVE != null)
                OnNationalFlagGameScoreAVE(((int)(scoreByFlagGame * 0.5f)).ToString());
            if (OnNationalFlagGameAVE != null)
                OnNationalFlagGameAVE(((int)(countByFlagGame * 0.5f)).ToString());

            // Only the first two matching records are read, so at least two flag-game records are
            // needed or the indexing throws. Each `Count` string holds at least three numbers
            // separated by '!'.
            string[] round0 = roundByFlagGame[0].Split('!');
            string[] round1 = roundByFlagGame[1].Split('!');
            if (OnNationalFlagGameSuccess != null)
                OnNationalFlagGameSuccess(((int.Parse(round0[0]) + int.Parse(round1[0])) * 0.5f).ToString("N0"));
            if (OnNationalFlagGameMiss != null)
                OnNationalFlagGameMiss(((int.Parse(round0[1]) + int.Parse(round1[1])) * 0.5f).ToString("N0"));
            if (OnNationalFlagGameNum != null)
                OnNationalFlagGameNum((int.Parse(round0[2]) + int.Parse(round1[2])).ToString("N0"));
            if (OnNationalFlagGameScoreList != null)
                OnNationalFlagGameScoreList(m_flagGame);
            // Only the halved score sum goes into the total; the halved `Average` sum is only sent
            // to listeners.
            scoreByGame += (int)(scoreByFlagGame * 0.5f);

            //슈팅게임
            int scoreByShootingGame = 0;
            int countByShootingGame = 0;
            List<string> roundByShootingGame = new List<string>();
            m_shootingGame.Clear();
            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                if (int.Parse(playerData[i * 6]).Equals((int)BraviRel_Main.GameManager.GameCode.ShootingGame))
                {
                    scoreByShootingGame += int.Parse(playerData[(i * 6) + (int)DataName.Score]);
                    countByShootingGame += int.Parse(playerData[(i * 6) + (int)DataName.Average]);
                    m_shootingGame.Add(int.Parse(playerData[(i * 6) + (int)DataName.Score]));
                    roundByShootingGame.Add(playerData[(i * 6) + (int)DataName.Count]);
                }
            }
            if (OnShootingGameAVE != null)
                OnShootingGameAVE(((int)(countByShootingGame * 0.5f)).ToString());
            if (OnShootingGameScoreAVE != null)
                OnShootingGameScoreAVE(((int)(scoreByShootingGame * 0.5f)).ToString());

            // Same two-record layout as the flag game; all three '!' values are halved here,
            // including the third.
            string[] round00 = roundByShootingGame[0].Split('!');
            string[] round11 = roundByShootingGame[1].Split('!');
            if (OnShootingGameGo != null)
                OnShootingGameGo(((int.Parse(round00[0]) + int.Parse(round11[0])) * 0.5f).ToString("N0"));
            if (OnShootingGameNogo != null)
                OnShootingGameNogo(((int.Parse(round00[1]) + int.Parse(round11[1])) * 0.5f).ToString("N0"));
            if (OnShootingGameMiss != null)
                OnShootingGameMiss(((int.Parse(round00[2]) + int.Parse(round11[2])) * 0.5f).ToString("N0"));
            if (OnShootingGameScoreList != null)
                OnShootingGameScoreList(m_shootingGame);
            scoreByGame += (int)(scoreByShootingGame * 0.5f);

            //단어 게임
            int scoreByWordGame = 0;
            int countByWordGame = 0;
            List<string> roundByWordGame = new List<string>();
            m_wordGame.Clear();
            for (int i = 0; i < DataManagementManager.Instance.GetTotalGameKind; i++)
            {
                if (int.Parse(playerData[i * 6]).Equals((int)BraviRel_Main.GameManager.GameCode.WordGame))
                {
                    scoreByWordGame += int.Parse(playerData[(i * 6) + (int)DataName.Score]);
                    countByWordGame += int.Parse(playerData[(i * 6) + (int)DataName.Average]);
                    m_wordGame.Add(int.Parse(playerData[(i * 6) + (int)DataName.Score]));
                    roundByWordGame.Add(playerData[(i * 6) + (int)DataName.Count]);
                }
            }
            if (OnWordGameAVE != null)
                OnWordGameAVE(((int)(countByWordGame * 0.5f)).ToString());
            if (OnWordGameScoreAVE != null)
                OnWordGameScoreAVE(((int)(scoreByWordGame * 0.5f)).ToString());

            // Same rules as the flag game: two records needed, the first two values averaged and
            // the third summed.
            string[] round000 = roundByWordGame[0].Split('!');
            string[] round111 = roundByWordGame[1].Split('!');

            if (OnWordGameSuccess != null)
                OnWordGameSuccess(((int.Parse(round000[0]) + int.Parse(round111[0])) * 0.5f).ToString("N0"));
            if (OnWordGameMiss != null)
                OnWordGameMiss(((int.Parse(round000[1]) + int.Parse(round111[1])) * 0.5f).ToString("N0"));
            if (OnWordGameNum != null)
                OnWordGameNum((int.Parse(round000[2]) + int.Parse(round111[2])).ToString("N0"));
            if (OnWordGameScoreList != null)
                OnWordGameScoreList(m_wordGame);
            scoreByGame += (int)(scoreByWordGame * 0.5f);

            if (OnAllAVE != null)
                OnAllAVE(((scoreByGame / 6) * 0.05f).ToString("N1"));

            // After the data has been sent, all pages are hidden again and only the first is shown
            // and recorded as current.
            for (int i = 0; i < m_feedbackPage.Length; i++)
            {
                m_feedbackPage[i].SetActive(false);
            }
            m_feedbackPage[0].SetActive(true);
            m_nowFeedbackPage = m_feedbackPage[0];
        }

        private void OnDisable()
        {
            UpdateFeedbackTypeButton.OnButtonClick -= SetFeedbackPage;
        }

        /// <summary>
        /// Plays the toggle sound on every click, even when the requested page is already shown.
        /// The enum value is used directly as an index into `m_feedbackPage`.
        /// </summary>
        private void SetFeedbackPage(UpdateFeedbackTypeButton.UpdateButtonType updateButtonType)
        {
            SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Toggle);
            if (m_nowFeedbackPage == m_feedbackPage[(int)updateButtonType])
                return;
            // The null check covers a click that arrives before a page has been recorded as
            // current.
            if (m_nowFeedbackPage != null)
                m_nowFeedbackPage.SetActive(false);
            m_nowFeedbackPage = m_feedbackPage[(int)updateButtonType];
            m_nowFeedbackPage.SetActive(true);
        }
        #endregion
    }
}
