/*
 * Shows a national flag game score as a letter grade, a two-point chart and two numbers derived
 * from those points. FeedbackPageManager's score average and score list events fill these in while
 * the component is enabled. The average handler converts a numeric string into a grade. The list
 * handler plots the first two scores and writes their truncated mean and that mean times 0.05.
 */
using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackNationalFlagPage01 : MonoBehaviour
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
        /// Chart category that NationalFlagGameScoreList clears and refills.
        /// </summary>
        private readonly string m_player = "Player 1";

        #region 이벤트 관리 
        /// <summary>
        /// Handlers on the static events are paired with removals in OnDisable so a disabled page
        /// stops receiving them.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnNationalFlagGameScoreAVE += NationalFlagGameScoreAVE;
            FeedbackPageManager.OnNationalFlagGameScoreList += NationalFlagGameScoreList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnNationalFlagGameScoreAVE -= NationalFlagGameScoreAVE;
            FeedbackPageManager.OnNationalFlagGameScoreList -= NationalFlagGameScoreList;
        }
        #endregion


        #region 이벤트 등록 함수 
        /// <summary>
        /// Grades are set by 20-point bands: 80 and above is A, 60 and above is B, 40 and above is
        /// C, 20 and above is D, and anything lower is F, so 39 gives D. Non-numeric input throws
        /// from int.Parse and leaves the grade as it was.
        /// </summary>
        private void NationalFlagGameScoreAVE(string data)
        {
            int _value = int.Parse(data);

            if (_value >= 80)
            {
                m_ratingText.text = "A";
            }
            else if(_value >= 60)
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
        /// Indexes data[0] and data[1] directly, so the list must hold at least two scores. A
        /// missing chart skips only the plotting; the ability and scope texts are still set.
        /// </summary>
        private void NationalFlagGameScoreList(List<int> data)
        {
            if (m_craphChart != null)
            {
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);
                // A view size of 1 spans the two points placed at x 0 and x 1.
                m_craphChart.DataSource.HorizontalViewSize = 1;

                for (int i = 0; i < 2; ++i)
                {
                    double _number5 = i;
                    double _val2 = data[i] * 1f;
                    m_craphChart.DataSource.AddPointToCategory(m_player, _number5, _val2, -1);
                }

                m_craphChart.DataSource.EndBatch();
            }

            // The mean is cast to int first, so 55 and 70 give 62.5, which shows ability 62 and
            // scope 62 × 0.05 as "3.1".
            m_abilityText.text = ((int)((data[0] + data[1]) * 0.5f)).ToString();
            m_scopeText.text = ((int)(((data[0] + data[1]) * 0.5f))*0.05f).ToString("N1");
        }

        #endregion

    }
}
