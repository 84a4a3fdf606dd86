/*
 * Plots the trend of zen scores on a line chart and shows the change between the two latest values
 * with an up or down arrow. When OnZenList fires, records are read from BraviRelDBManager's player
 * data and kept only if their key prefix is within the user setting, field 2 is "zen" and the game
 * code in field 0 is below GetMentalGameKind; the score comes from field 4. Scores are averaged in
 * pairs and up to the last ten averages are drawn.
 */
using CyreNex;
using System;
using System.Collections.Generic;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackZenPage02 : MonoBehaviour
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
        /// Suffix appended to turn numbers, for example "5회차".
        /// </summary>
        private readonly string m_Turn = "회차";

        private void OnEnable()
        {
            FeedbackPageManager.OnZenList += ZenList;
        }

        private void OnDisable()
        {
            FeedbackPageManager.OnZenList -= ZenList;
        }

        private void ZenList(List<int> data)
        {
            List<int> tempData = new List<int>();
            List<float> add = new List<float>();

            foreach (var key in BraviRelDBManager.Instance.GetPlayerData.Keys)
            {
                // The key's first two characters must parse as a number; a shorter or non-numeric
                // key makes Substring or int.Parse throw.
                if (DataManagementManager.Instance.GetFeedbackPageManagerUserSet >= int.Parse(key.Substring(0, 2)))
                {
                    if (BraviRelDBManager.Instance.GetPlayerData[key][2] == "zen")
                    {
                        // Record fields 0 and 4 must be integer strings once the "zen" check
                        // passes, or int.Parse throws.
                        if(int.Parse(BraviRelDBManager.Instance.GetPlayerData[key][0]) < DataManagementManager.Instance.GetMentalGameKind)
                        {
                            tempData.Add(int.Parse(BraviRelDBManager.Instance.GetPlayerData[key][4]));
                        }
                    }
                }
            }

            int addTemp = 0;
            int keyTemp = 0;

            // Consecutive scores are averaged in pairs: 60, 80, 40, 90 give 70 and 65; an odd
            // final score is never added.
            for(int i = 0; i < tempData.Count; i++)
            {
                keyTemp++;
                addTemp = addTemp + tempData[i];

                if(keyTemp == 2)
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

                // Old minus new: 70 then 65 gives 5, shown as "5" with the down arrow; a rise
                // shows the up arrow and no change hides both.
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

                // One less than the point count so x values 0 to n-1 fill the view.
                m_craphChart.DataSource.HorizontalViewSize = add.Count - 1;

                // Only the last ten averages are drawn: with 11 averages the start index is 1, the
                // count is capped at 10, and the labels read "2회차" and "11회차".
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
                    // Overwritten each pass so it ends with the turn number of the final plotted
                    // point.
                    m_turnText02.text = (midCheck1 + 1).ToString() + m_Turn;

                    double x2 = i * 1f;
                    double y2 = add[midCheck1] * 1f;
                    midCheck1++;

                    m_craphChart.DataSource.AddPointToCategory(m_player, x2, y2);
                }

                // Closes the batch opened above so the clear and all new points take effect
                // together.
                m_craphChart.DataSource.EndBatch();
            }
            else if (add.Count > 0)
            {
                // One average has no predecessor, so the chart is untouched and the value itself
                // is shown with the up arrow.
                m_partText.text = Math.Abs(add[0]).ToString("N0");
                m_partImageUP.gameObject.SetActive(true);
                m_partImageDOWN.gameObject.SetActive(false);
            }
        }
    }
}
