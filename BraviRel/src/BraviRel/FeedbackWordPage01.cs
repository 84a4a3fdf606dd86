/*
 * Shows a word game score as a letter grade, a two-point chart and two numbers derived from those
 * points. FeedbackPageManager's word game average and list events fill these in while the
 * component is enabled. The average handler converts a numeric string into a grade. The list
 * handler plots the first two scores and writes their truncated mean and that mean times 0.05.
 */
using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackWordPage01 : MonoBehaviour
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
        /// Chart category that WordGameScoreList clears and refills.
        /// </summary>
        private readonly string m_player = "Player 1";

        #region 이벤트 관리 
        /// <summary>
        /// Subscriptions are undone in OnDisable so the static events stop calling a disabled page.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnWordGameScoreAVE += WordGameScoreAVE;
            FeedbackPageManager.OnWordGameScoreList += WordGameScoreList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnWordGameScoreAVE -= WordGameScoreAVE;
            FeedbackPageManager.OnWordGameScoreList -= WordGameScoreList;
        }
        #endregion


        #region 이벤트 등록 함수 
        /// <summary>
        /// Each grade covers 20 points: 80 and above is A, 60 is B, 40 is C, 20 is D, and lower is
        /// F, so 20 gives D and 19 gives F. int.Parse throws on non-integer text before the grade
        /// changes.
        /// </summary>
        private void WordGameScoreAVE(string data)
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
        /// Needs at least two entries in data, because indices 0 and 1 are read directly. If no
        /// chart is assigned, only the plotting is skipped.
        /// </summary>
        private void WordGameScoreList(List<int> data)
        {
            if (m_craphChart != null)
            {
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);
                // A view size of 1 fits the two points at x 0 and 1.
                m_craphChart.DataSource.HorizontalViewSize = 1;

                for (int i = 0; i < 2; ++i)
                {
                    double _number5 = i;
                    double _val2 = data[i] * 1f;
                    m_craphChart.DataSource.AddPointToCategory(m_player, _number5, _val2, -1);
                }

                m_craphChart.DataSource.EndBatch();
            }

            // The mean is truncated first, so 64 and 67 give 65.5, which shows ability 65 and
            // scope 65 × 0.05 as "3.3", rounded to one decimal by the N1 format.
            m_abilityText.text = ((int)((data[0] + data[1]) * 0.5f)).ToString();
            m_scopeText.text = ((int)(((data[0] + data[1]) * 0.5f))*0.05f).ToString("N1");
        }

        #endregion

    }
}
