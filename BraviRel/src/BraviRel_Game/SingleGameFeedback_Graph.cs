/*
 * When shown, turns the mind values gathered by SingleGameFeedbackManager into a best score, a
 * truncated average, a one-to-five star rating and a line chart. OnEnable fills in the texts and
 * stars. SetGraph then passes the values and their average to the game manager's score object and
 * redraws the chart's Player 1 line. Everything is recalculated on each enable from whatever the
 * list holds at that moment.
 */
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Game
{
    /// <summary>
    /// Single Game Feedback Graph.
    /// </summary>
    public class SingleGameFeedback_Graph : MonoBehaviour
	{
        [SerializeField] private SingleGameFeedbackManager m_singleGameFeedbackManager;
        [SerializeField] private GraphChart m_graph;

        readonly string m_maxMent = "최고 점수 : ";
        readonly string m_ageMent = "평균 점수 : ";
        readonly string m_player = "Player 1";

        [SerializeField] private Text m_scoreMAX;
        [SerializeField] private Text m_scoreAGE;

        [SerializeField] private Image[] m_start;

        private void OnEnable()
        {
            if (m_graph == null)
            {
                Debug.Log("SingleGameFeedback_Graph::OnEnable - m_graph is null");

                return;
            }

            // Starting from zero means an empty list, or one with no positive value, shows a best
            // score of 0.
            int maxScore = 0;

            for (int i = 0; i < m_singleGameFeedbackManager.GetGraphList.Count; i++)
            {
                if (maxScore < m_singleGameFeedbackManager.GetGraphList[i])
                {
                    maxScore = m_singleGameFeedbackManager.GetGraphList[i];
                }
            }

            m_scoreMAX.text = m_maxMent + maxScore.ToString();

            int sum = 0;

            for (int i = 0; i < m_singleGameFeedbackManager.GetGraphList.Count; i++)
            {
                sum += m_singleGameFeedbackManager.GetGraphList[i];
            }

            // Integer division truncates: values 70 and 75 give 72. An empty list gives 0 rather
            // than dividing by zero.
            int avg = m_singleGameFeedbackManager.GetGraphList.Count > 0
                ? sum / m_singleGameFeedbackManager.GetGraphList.Count
                : 0;

            m_scoreAGE.text = m_ageMent + avg.ToString();

            // Star rating
            for (int i = 0; i < m_start.Length; i++)
            {
                // All stars are hidden first, so a lower rating after a higher one leaves no extra
                // stars lit.
                m_start[i].enabled = false;
            }

            int inUseRating = 0;

            // Thresholds are strict: an average of 65 gives 4 stars, exactly 80 also gives 4, and
            // 20 or below gives 1. m_start needs at least five images for the top rating.
            if (avg > 80)
            {
                inUseRating = 5;
            }
            else if (avg > 60)
            {
                inUseRating = 4;
            }
            else if (avg > 40)
            {
                inUseRating = 3;
            }
            else if (avg > 20)
            {
                inUseRating = 2;
            }
            else
            {
                inUseRating = 1;
            }

            for (int i = 0; i < inUseRating; i++)
            {
                m_start[i].enabled = true;
            }

            SetGraph();
        }

        private void OnDisable()
        {

        }

        private void SetGraph()
        {
            BraviRel_Main.GameManager.Instance.GetGameScore.SetGraphData = m_singleGameFeedbackManager.GetGraphList;
            #region Average Mental Setting.

            int sum = 0;

            for (int i = 0; i < m_singleGameFeedbackManager.GetGraphList.Count; i++)
            {
                sum += m_singleGameFeedbackManager.GetGraphList[i];
            }

            BraviRel_Main.GameManager.Instance.GetGameScore.SetAverageMental 
                = m_singleGameFeedbackManager.GetGraphList.Count > 0
                    ? sum / m_singleGameFeedbackManager.GetGraphList.Count
                    : 0;
            #endregion

            #region Graph Drawing.
            // A line needs two points, so a list with one value or none leaves the chart as it
            // was.
            if (m_singleGameFeedbackManager.GetGraphList.Count > 1)
            {
                int index = 0;

                // StartBatch and EndBatch group the clear and all added points into one chart
                // update.
                m_graph.DataSource.StartBatch();
                m_graph.DataSource.ClearCategory(m_player);
                // The visible width is count - 1, so x runs from the first point at 0 to the last
                // at count - 1.
                m_graph.DataSource.HorizontalViewSize = (m_singleGameFeedbackManager.GetGraphList.Count - 1);

                for (int i = 0; i < m_singleGameFeedbackManager.GetGraphList.Count; i++)
                {
                    double x = i;
                    // Values are plotted inverted: a value of 70 is drawn at 30.
                    double y = 100 - m_singleGameFeedbackManager.GetGraphList[index];
                    index++;
                    m_graph.DataSource.AddPointToCategory(m_player, x, y, -1);
                }

                m_graph.DataSource.EndBatch();
            }
            #endregion
        }
    }
}
