/*
 * Shows zen session results: a letter grade from an average score, plus a two-point chart with a
 * derived level and range. ZenAVE and ZenList run independently, each on its own
 * FeedbackPageManager event, and are attached only while this object is enabled.
 */
using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackZenPage01 : MonoBehaviour
    {
        [SerializeField] private Text m_ratingText;                         // 종합 평가
        [SerializeField] private GraphChart m_craphChart;                   // 차트
        [SerializeField] private Text m_abilityText;                        // 마음 챙김 수준
        [SerializeField] private Text m_scopeText;                          // 마음 챙김 범위   
        private readonly string m_player = "Player 1";

        private void OnEnable()
        {
            FeedbackPageManager.OnZenAVE += ZenAVE;
            FeedbackPageManager.OnZenList += ZenList;
        }

        private void OnDisable()
        {
            FeedbackPageManager.OnZenAVE -= ZenAVE;
            FeedbackPageManager.OnZenList -= ZenList;
        }

        private void ZenAVE(string data)
        {
            // Grades step every 20 points: 85 gives A, 60 gives B, 45 gives C, 20 gives D, 19
            // gives F. A non-integer string makes int.Parse throw.
            int aveData = int.Parse(data);

            if (aveData >= 80)
            {
                m_ratingText.text = "A";
            }
            else if(aveData >= 60)
            {
                m_ratingText.text = "B";
            }
            else if (aveData >= 40)
            {
                m_ratingText.text = "C";
            }
            else if (aveData >= 20)
            {
                m_ratingText.text = "D";
            }
            else
            {
                m_ratingText.text = "F";
            }
        }

        private void ZenList(List<int> data)
        {
            // Without an assigned chart the plotting is skipped but both texts are still written;
            // data needs at least two entries and only the first two are used.
            if (m_craphChart != null)
            {
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);
                // A view size of 1 spans exactly the two points at x 0 and 1.
                m_craphChart.DataSource.HorizontalViewSize = 1;
                for (int i = 0; i < 2; ++i)
                {
                    double x2 = i * 1f;
                    double y2 = data[i] * 1f;
                    m_craphChart.DataSource.AddPointToCategory(m_player, x2, y2);
                }
                m_craphChart.DataSource.EndBatch();
            }

            // The mean of the two values is truncated: 71 and 80 give 75.5, shown as 75.
            m_abilityText.text = ((int)((data[0] + data[1]) * 0.5f)).ToString();
            // The truncated mean scaled by 0.05 with one decimal: a mean of 70 gives "3.5".
            m_scopeText.text = ((int)((data[0] + data[1]) * 0.5f) * 0.05f).ToString("N1");
        }
    }
}
