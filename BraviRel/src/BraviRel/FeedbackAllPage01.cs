using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    /// <summary>
    /// 여섯가지 결과 텍스트
    /// </summary>
    public class FeedbackAllPage01 : MonoBehaviour
    {
        /// <summary>
        /// 피드백에 사용되는 데이터
        /// </summary>
        public enum FeedbackList
        {
            /// <summary>
            /// The enum order is the index into both m_textObj and m_imageObj, so the inspector
            /// lists must follow this order.
            /// </summary>
            Focus,
            Meditation,
            Zen,
            NationalFlagGameScore,
            ShootingGameScore,
            WordGameScore,
        }

        // Feedback - All - All Graph Text
        [SerializeField]
        private Text m_allTextObj;

        // Feedback - All - Text
        [SerializeField]
        private List<Text> m_textObj = new List<Text>();

        // Feedback - All - Image
        [SerializeField]
        private List<Image> m_imageObj = new List<Image>();

        /// <summary>
        /// OnEnable 함수 오버라이딩
        /// - 패널이 보일때 옵저버 패턴 진행 해주는 함수
        /// </summary>
        private void OnEnable()
        {
            // The handlers are added on enable and removed on disable, so only a visible page
            // updates. A page enabled after the events fire keeps its old values.
            FeedbackPageManager.OnFocusAVE += new FeedbackPageManager.FeedbackEvent(FocusAVE);
            FeedbackPageManager.OnMeditationAVE += new FeedbackPageManager.FeedbackEvent(MeditationAVE);
            FeedbackPageManager.OnZenAVE += new FeedbackPageManager.FeedbackEvent(ZenAVE);
            FeedbackPageManager.OnNationalFlagGameScoreAVE += new FeedbackPageManager.FeedbackEvent(NationalFlagGameScoreAVE);
            FeedbackPageManager.OnShootingGameScoreAVE += new FeedbackPageManager.FeedbackEvent(ShootingGameScoreAVE);
            FeedbackPageManager.OnWordGameScoreAVE += new FeedbackPageManager.FeedbackEvent(WordGameScoreAVE);
            FeedbackPageManager.OnAllAVE += new FeedbackPageManager.FeedbackEvent(AllAVE);
        }

        /// <summary>
        /// OnDisable 함수 오버라이딩
        /// - 패널이 보이지 않을때 옵져버 패턴 진행 해준 것 제거 해주는 함수
        /// </summary>
        private void OnDisable()
        {
            // A new delegate removes the same method here, because delegate equality compares the
            // target and the method.
            FeedbackPageManager.OnFocusAVE -= new FeedbackPageManager.FeedbackEvent(FocusAVE);
            FeedbackPageManager.OnMeditationAVE -= new FeedbackPageManager.FeedbackEvent(MeditationAVE);
            FeedbackPageManager.OnZenAVE -= new FeedbackPageManager.FeedbackEvent(ZenAVE);
            FeedbackPageManager.OnNationalFlagGameScoreAVE -= new FeedbackPageManager.FeedbackEvent(NationalFlagGameScoreAVE);
            FeedbackPageManager.OnShootingGameScoreAVE -= new FeedbackPageManager.FeedbackEvent(ShootingGameScoreAVE);
            FeedbackPageManager.OnWordGameScoreAVE -= new FeedbackPageManager.FeedbackEvent(WordGameScoreAVE);
            FeedbackPageManager.OnAllAVE -= new FeedbackPageManager.FeedbackEvent(AllAVE);
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 전체 총 수치를 보여주는 텍스트 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void AllAVE(string data)
        {
            // The total is shown out of 5, matching the 0 to 5 scope used on the focus page.
            m_allTextObj.text = data + "/5";
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 집중력 수치를 보여주는 텍스트와 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void FocusAVE(string data)
        {
            m_textObj[(int)FeedbackList.Focus].text = data;
            // The average is taken as 0 to 100 and mapped to a 0 to 1 fill, e.g. 65 gives 0.65. A
            // non-integer string makes int.Parse throw.
            m_imageObj[(int)FeedbackList.Focus].fillAmount = int.Parse(data) * 0.01f;
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 이완력 수치를 보여주는 텍스트와 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void MeditationAVE(string data)
        {
            m_textObj[(int)FeedbackList.Meditation].text = data;
            m_imageObj[(int)FeedbackList.Meditation].fillAmount = int.Parse(data) * 0.01f;
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 몰입력 수치를 보여주는 텍스트와 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void ZenAVE(string data)
        {
            m_textObj[(int)FeedbackList.Zen].text = data;
            m_imageObj[(int)FeedbackList.Zen].fillAmount = int.Parse(data) * 0.01f;
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 국기 게임 점수를 보여주는 텍스트와 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void NationalFlagGameScoreAVE(string data)
        {
            // NationalFlagGameScore is index 3, so it must line up with the fourth text and image
            // in the inspector.
            m_textObj[(int)FeedbackList.NationalFlagGameScore].text = data;
            m_imageObj[(int)FeedbackList.NationalFlagGameScore].fillAmount = int.Parse(data) * 0.01f;
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 저격 게임 점수를 보여주는 텍스트와 그래프 -
        /// </summary>
        /// <param name="data">어나운스 될 텍스트</param>
        private void ShootingGameScoreAVE(string data)
        {
            m_textObj[(int)FeedbackList.ShootingGameScore].text = data;
            m_imageObj[(int)FeedbackList.ShootingGameScore].fillAmount = int.Parse(data) * 0.01f;
        }

        /// <summary>
        /// 결과 텍스츠 어나운스 이벤트
        /// - 글자게임 점수를 보여주는 텍스트와 그래프 -
        /// </summary>
        /// <param name="data"></param>
        private void WordGameScoreAVE(string data)
        {
            m_textObj[(int)FeedbackList.WordGameScore].text = data;
            m_imageObj[(int)FeedbackList.WordGameScore].fillAmount = int.Parse(data) * 0.01f;
        }
    }
}
