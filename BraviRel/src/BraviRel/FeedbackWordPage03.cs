/*
 * Plots the trend of word-game scores on a line chart and shows how much the latest value changed
 * from the one before, with an up or down arrow. When OnWordGameScoreList fires, the values are
 * collected from BraviRelDBManager's player data, keeping records whose key prefix is within the
 * user setting and whose game code is the word game. Scores are averaged in consecutive pairs, and
 * up to the last ten averages are plotted, with the first and last shown turn numbers written to
 * two labels.
 */
using CyreNex;
using System;
using System.Collections.Generic;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackWordPage03 : MonoBehaviour
    {
        [SerializeField] private Text m_partText;
        [SerializeField] private GraphChart m_craphChart;
        public Image m_partImageUP;
        public Image m_partImageDOWN;
        public Text m_turnText01;
        public Text m_turnText02;
        /// <summary>
        /// Chart category that is cleared and refilled on each update.
        /// </summary>
        private readonly string m_player = "Player 1";
        /// <summary>
        /// Suffix appended to turn numbers, for example "3회차".
        /// </summary>
        private readonly string m_Turn = "회차";

        private void OnEnable()
        {
            FeedbackPageManager.OnWordGameScoreList += WordGameScoreList;
        }

        private void OnDisable()
        {
            FeedbackPageManager.OnWordGameScoreList -= WordGameScoreList;
        }

        /// <summary>
        /// 변화량 파트 표시
        /// </summary>
        private void WordGameScoreList(List<int> data)
        {
            List<int> tempData = new List<int>();
            List<float> add = new List<float>();

            foreach (var key in BraviRelDBManager.Instance.GetPlayerData.Keys)
            {
                // The first two characters of the key are parsed as a number and compared with the
                // user setting; a key shorter than two characters or not numeric there makes
                // int.Parse or Substring throw.
                if (DataManagementManager.Instance.GetFeedbackPageManagerUserSet >= int.Parse(key.Substring(0, 2)))
                {
                    // Field 0 of the record holds the game code and field 3 the score; values are
                    // collected in the order the dictionary enumerates its keys.
                    if (int.Parse(BraviRelDBManager.Instance.GetPlayerData[key][0]) == (int)BraviRel_Main.GameManager.GameCode.WordGame)
                    {
                        tempData.Add(int.Parse(BraviRelDBManager.Instance.GetPlayerData[key][3]));
                    }
                }
            }

            int addTemp = 0;
            int keyTemp = 0;

            // Scores are averaged two at a time: 70, 90, 50 give a single average of 80, and the
            // unpaired trailing 50 is dropped.
            for (int i = 0; i < tempData.Count; i++)
            {
                keyTemp++;
                addTemp = addTemp + tempData[i];

                if (keyTemp == 2)
                {
                    add.Add(addTemp * 0.5f);
                    addTemp = 0;
                    keyTemp = 0;
                }
            }

            if (add.Count > 1)
            {
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);

                float oldData = add[add.Count - 2];
                float nowData = add[add.Count - 1];

                // Positive means the latest average fell: old 80 and new 65 give the text "15"
                // with the down arrow; equal values hide both arrows.
                float partDataCheck = oldData - nowData;

                m_partText.text = Math.Abs(partDataCheck).ToString("N0");

                if (partDataCheck > 0)
                {
                    m_partImageUP.gameObject.SetActive(false);
                    m_partImageDOWN.gameObject.SetActive(true);
                }
                else if (partDataCheck < 0)
                {
                    m_partImageUP.gameObject.SetActive(true);
                    m_partImageDOWN.gameObject.SetActive(false);
                }
                else
                {
                    m_partImageUP.gameObject.SetActive(false);
                    m_partImageDOWN.gameObject.SetActive(false);
                }

                // View size is one less than the point count so the x range 0 to n-1 fits exactly.
                m_craphChart.DataSource.HorizontalViewSize = add.Count - 1;

                // Window over the last ten averages: with 13 averages, midCheck1 is 3 and
                // midCheck2 becomes 10, so indices 3 to 12 are plotted at x 0 to 9 and the labels
                // read "4회차" and "13회차".
                int midCheck1 = add.Count - 10;
                int midCheck2 = add.Count;

                if (midCheck1 <= 0)
                {
                    midCheck1 = 0;
                }

                if (midCheck2 > 10)
                {
                    midCheck2 = 10;
                    m_craphChart.DataSource.HorizontalViewSize = midCheck2 - 1;
                }

                m_turnText01.text = (midCheck1 + 1).ToString() + m_Turn;

                for (int i = 0; i < midCheck2; ++i)
                {
                    // Rewritten on every pass, so after the loop it holds the turn number of the
                    // last plotted point.
                    m_turnText02.text = (midCheck1 + 1).ToString() + m_Turn;

                    double x2 = i * 1f;
                    double y2 = add[midCheck1] * 1f;
                    midCheck1++;

                    m_craphChart.DataSource.AddPointToCategory(m_player, x2, y2);
                }

                // Closes the batch opened above so the clear and all added points are applied
                // together.
                m_craphChart.DataSource.EndBatch();
            }
            else if (add.Count > 0)
            {
                // With a single average there is nothing to compare, so the chart is left as is
                // and the average itself is shown with the up arrow, for example 75 shows "75".
                m_partText.text = Math.Abs(add[0]).ToString("N0");
                m_partImageUP.gameObject.SetActive(true);
                m_partImageDOWN.gameObject.SetActive(false);
            }
        }
    }
}
