/*
 * Shows a meditation result as a letter grade, a two-point chart and two numbers derived from
 * those points. FeedbackPageManager's meditation average and list events fill these in while the
 * component is enabled. The average handler turns a numeric string into a grade. The list handler
 * plots the first two values and writes their truncated mean, along with that mean scaled by 0.05.
 */
using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackMeditationPage01 : MonoBehaviour
    {
        [SerializeField]
        private Text m_ratingText;

        [SerializeField]
        private GraphChart m_craphChart;

        [SerializeField]
        private Text m_abilityText;
        [SerializeField]
        private Text m_scopeText;

        /// <summary>
        /// Chart category that MeditationList clears and refills.
        /// </summary>
        private readonly string m_player = "Player 1";

        #region 이벤트 관리 
        /// <summary>
        /// Subscriptions to the static events are removed in OnDisable so an inactive page is no
        /// longer called.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnMeditationAVE += MeditationAVE;
            FeedbackPageManager.OnMeditationList += MeditationList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnMeditationAVE -= MeditationAVE;
            FeedbackPageManager.OnMeditationList -= MeditationList;
        }
        #endregion


        #region 이벤트 등록 함수 
        /// <summary>
        /// Grades come in bands of 20: 80 and above is A, 60–79 is B, 40–59 is C, 20–39 is D and
        /// anything lower is F, so 65 gives B. A non-integer string makes int.Parse throw before
        /// the grade changes.
        /// </summary>
        private void MeditationAVE(string data)
        {
            int _value = int.Parse(data);

            if (_value >= 80)
            {
                m_ratingText.text = "A";
            }
            else if (_value >= 60)
            {
                m_ratingText.text = "B";
            }
            else if (_value >= 40)
            {
                m_ratingText.text = "C";
            }
            else if (_value >= 20)
            {
                m_ratingText.text = "D";
            }
            else
            {
                m_ratingText.text = "F";
            }
        }

        /// <summary>
        /// Only data[0] and data[1] are read, so the list needs at least two entries. When no chart
        /// is assigned, the chart step is skipped but the texts are still written.
        /// </summary>
        private void MeditationList(List<int> data)
        {
            if (m_craphChart != null)
            {
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);
                // A view size of 1 matches the x span of the two points at 0 and 1.
                m_craphChart.DataSource.HorizontalViewSize = 1;

                for (int i = 0; i < 2; ++i)
                {
                    double _number5 = i;
                    double _val2 = data[i] * 1f;
                    m_craphChart.DataSource.AddPointToCategory(m_player, _number5, _val2, -1);
                }

                m_craphChart.DataSource.EndBatch();
            }

            // The mean is truncated before both outputs. For example, 73 and 88 give 80.5, so
            // ability shows 80 and scope shows 80 × 0.05 as "4.0".
            m_abilityText.text = ((int)((data[0] + data[1]) * 0.5f)).ToString();
            m_scopeText.text = ((int)(((data[0] + data[1]) * 0.5f))*0.05f).ToString("N1");
        }

        #endregion

    }
}
