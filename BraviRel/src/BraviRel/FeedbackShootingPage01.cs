/*
 * Shows a shooting game score as a letter grade, a two-point chart and two numbers derived from
 * those points. FeedbackPageManager's shooting score average and list events fill these in while
 * the component is enabled. The average handler maps a numeric string to a grade. The list handler
 * plots the first two scores and writes their truncated mean and that mean scaled by 0.05.
 */
using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackShootingPage01 : MonoBehaviour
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
        /// Chart category that ShootingGameScoreList clears and refills.
        /// </summary>
        private readonly string m_player = "Player 1";

        #region 이벤트 관리 
        /// <summary>
        /// Handlers on the static events are removed again in OnDisable so an inactive page is not
        /// invoked.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnShootingGameScoreAVE += ShootingGameScoreAVE;
            FeedbackPageManager.OnShootingGameScoreList += ShootingGameScoreList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnShootingGameScoreAVE -= ShootingGameScoreAVE;
            FeedbackPageManager.OnShootingGameScoreList -= ShootingGameScoreList;
        }
        #endregion


        #region 이벤트 등록 함수 
        /// <summary>
        /// Maps the score into 20-point bands: A from 80, B from 60, C from 40, D from 20, and F
        /// below that, so 80 is A and 79 is B. A non-numeric string throws from int.Parse before
        /// any text changes.
        /// </summary>
        private void ShootingGameScoreAVE(string data)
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
        /// Relies on data having at least two entries, since both indices are read without a check.
        /// Without an assigned chart, plotting is skipped but the texts are still updated.
        /// </summary>
        private void ShootingGameScoreList(List<int> data)
        {
            if (m_craphChart != null)
            {
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);
                // A view size of 1 covers the two points at x 0 and 1.
                m_craphChart.DataSource.HorizontalViewSize = 1;

                for (int i = 0; i < 2; ++i)
                {
                    double _number5 = i;
                    double _val2 = data[i] * 1f;
                    m_craphChart.DataSource.AddPointToCategory(m_player, _number5, _val2, -1);
                }

                m_craphChart.DataSource.EndBatch();
            }

            // Truncation happens before scaling, so 91 and 96 average 93.5, which shows ability 93
            // and scope 93 × 0.05 as "4.7".
            m_abilityText.text = ((int)((data[0] + data[1]) * 0.5f)).ToString();
            m_scopeText.text = ((int)(((data[0] + data[1]) * 0.5f))*0.05f).ToString("N1");
        }

        #endregion
    }
}
