using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    /// <summary>
    /// 여섯가지 결과 데이터 그래프화
    /// </summary>
    public class FeedbackAllPage02 : MonoBehaviour
    {
        /// <summary>
        /// 여섯가지 능력의 그래프
        /// </summary>
        [SerializeField]
        RadarChart m_graphChart;

        /// <summary>
        /// 그래프 첫 칸 이름
        /// </summary>
        private readonly string m_player = "Player 1";

        /// <summary>
        /// OnEnable 함수 오버라이딩
        /// - 패널이 보일때 옵저버 패턴 진행 해주는 함수
        /// </summary>
        private void OnEnable()
        {
            // Six axes are updated by the same events as page 01. OnAllAVE is not used here.
            FeedbackPageManager.OnFocusAVE += new FeedbackPageManager.FeedbackEvent(FocusAVE);
            FeedbackPageManager.OnMeditationAVE += new FeedbackPageManager.FeedbackEvent(MeditationAVE);
            FeedbackPageManager.OnZenAVE += new FeedbackPageManager.FeedbackEvent(ZenAVE);
            FeedbackPageManager.OnNationalFlagGameScoreAVE += new FeedbackPageManager.FeedbackEvent(NationalFlagGameScoreAVE);
            FeedbackPageManager.OnShootingGameScoreAVE += new FeedbackPageManager.FeedbackEvent(ShootingGameScoreAVE);
            FeedbackPageManager.OnWordGameScoreAVE += new FeedbackPageManager.FeedbackEvent(WordGameScoreAVE);
        }

        /// <summary>
        /// OnDisable 함수 오버라이딩
        /// - 패널이 보이지 않을때 옵져버 패턴 진행 해준 것 제거 해주는 함수
        /// </summary>
        private void OnDisable()
        {
            FeedbackPageManager.OnFocusAVE -= new FeedbackPageManager.FeedbackEvent(FocusAVE);
            FeedbackPageManager.OnMeditationAVE -= new FeedbackPageManager.FeedbackEvent(MeditationAVE);
            FeedbackPageManager.OnZenAVE -= new FeedbackPageManager.FeedbackEvent(ZenAVE);
            FeedbackPageManager.OnNationalFlagGameScoreAVE -= new FeedbackPageManager.FeedbackEvent(NationalFlagGameScoreAVE);
            FeedbackPageManager.OnShootingGameScoreAVE -= new FeedbackPageManager.FeedbackEvent(ShootingGameScoreAVE);
            FeedbackPageManager.OnWordGameScoreAVE -= new FeedbackPageManager.FeedbackEvent(WordGameScoreAVE);
        }

        /// <summary>
        /// 결과 그래프 어나운스 이벤트
        /// - 집중력 수치 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void FocusAVE(string data)
        {
            // Values of 0 to 100 are scaled to 0 to 10 for the radar axis, e.g. 73 gives 7.3. The
            // category name must match an axis set up on the chart.
            m_graphChart.DataSource.SetValue(m_player, "집중력", int.Parse(data) * 0.1f);
        }

        /// <summary>
        /// 결과 그래프 어나운스 이벤트
        /// - 이완력 수치 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void MeditationAVE(string data)
        {
            m_graphChart.DataSource.SetValue(m_player, "이완력", int.Parse(data) * 0.1f);
        }

        /// <summary>
        /// 결과 그래프 어나운스 이벤트
        /// - 몰입력 수치 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void ZenAVE(string data)
        {
            m_graphChart.DataSource.SetValue(m_player, "몰입력", int.Parse(data) * 0.1f);
        }

        /// <summary>
        /// 결과 그래프 어나운스 이벤트
        /// - 국기게임 점수 수치 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void NationalFlagGameScoreAVE(string data)
        {
            // This axis name must match the chart's category exactly, or SetValue hits a missing
            // category.
            m_graphChart.DataSource.SetValue(m_player, "작업기억력", int.Parse(data) * 0.1f);
        }

        /// <summary>
        /// 결과 그래프 어나운스 이벤트
        /// - 저격게임 점수 수치 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void ShootingGameScoreAVE(string data)
        {
            m_graphChart.DataSource.SetValue(m_player, "충동제어력", int.Parse(data) * 0.1f);
        }

        /// <summary>
        /// 결과 그래프 어나운스 이벤트
        /// - 글자게임 점수 수치 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void WordGameScoreAVE(string data)
        {
            m_graphChart.DataSource.SetValue(m_player, "공간인지력", int.Parse(data) * 0.1f);
        }
    }
}
