using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    /// <summary>
    /// 피드백 - 집중력 - 1페이지
    /// </summary>
    public class FeedbackFocusPage01 : MonoBehaviour
    {
        // 평가
        [SerializeField]
        private Text m_ratingText;

        // 여태 측정한 지표(그래프로 표시)
        [SerializeField]
        private GraphChart m_craphChart;

        // 뇌 파지표(ab 파)
        [SerializeField]
        private Text m_abilityText;

        // 범위 0.00 ~5.00
        [SerializeField]
        private Text m_scopeText;

        // 그래프 첫 열에 들어갈 문자열
        private readonly string m_player = "Player 1";

        /// <summary>
        /// OnEnable 함수 오버라이딩
        /// - 패널이 보일때 옵저버 패턴 진행 해주는 함수 -
        /// </summary>
        private void OnEnable()
        {
            FeedbackPageManager.OnFocusAVE += new FeedbackPageManager.FeedbackEvent(FocusAVE);
            FeedbackPageManager.OnFocusList += new FeedbackPageManager.FeedbackListEvent(FocusList);
        }

        /// <summary>
        /// OnDisable 함수 오버라이딩
        /// - 패널이 보이지 않을때 옵져버 패턴 진행 해준 것 제거 해주는 함수 -
        /// </summary>
        private void OnDisable()
        {
            FeedbackPageManager.OnFocusAVE -= new FeedbackPageManager.FeedbackEvent(FocusAVE);
            FeedbackPageManager.OnFocusList -= new FeedbackPageManager.FeedbackListEvent(FocusList);
        }

        /// <summary>
        /// 텍스트 어나운스 이벤트
        /// - 집중력 페이지 - 평가 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void FocusAVE(string data)
        {
            int add = int.Parse(data);

            // The grade bands are 20 points wide: 80 and above is A, 60 is B, 40 is C, 20 is D,
            // and anything lower is F.
            if (add >= 80)
                m_ratingText.text = "A";
            else if (add >= 60)
                m_ratingText.text = "B";
            else if (add >= 40)
                m_ratingText.text = "C";
            else if (add >= 20)
                m_ratingText.text = "D";
            else
                m_ratingText.text = "F";
        }

        /// <summary>
        /// 텍스트 어나운스 이벤트
        /// - 집중력 페이지 - 그래프, 뇌파식, 범위 -
        /// </summary>
        /// <param name="data">어나운스 될 데이터</param>
        private void FocusList(List<int> data)
        {
            // Only the graph is skipped when it is unassigned; the texts below still update.
            if (m_craphChart != null)
            {
                // 그래프 업데이트 시작
                m_craphChart.DataSource.StartBatch();
                // 그래프 데이터 초기화
                m_craphChart.DataSource.ClearCategory(m_player);

                // A view width of 1 fits exactly the two points plotted at x 0 and x 1.
                m_craphChart.DataSource.HorizontalViewSize = 1;

                // 앞의 두 데이터를 그래프에 넣기
                for (int i = 0; i < 2; i++)
                {
                    double x = i;
                    double y = data[i] * 1f;
                    m_craphChart.DataSource.AddPointToCategory(m_player, x, y);
                }

                // 그래프 업데이트 끝, 업데이트
                m_craphChart.DataSource.EndBatch();
            }


            // 뇌파식 = (데이터 한번째 + 데이터 두번째) / 2
            m_abilityText.text = ((int)((data[0] + data[1]) * 0.5f)).ToString();
            // 범위 = 뇌파식 * 0.05
            m_scopeText.text = (((int)((data[0] + data[1]) * 0.5f) * 0.05f)).ToString("N1");
        }
    }
}
