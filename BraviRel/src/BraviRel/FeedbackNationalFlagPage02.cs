/*
 * Fills the national flag game detail texts from four FeedbackPageManager string events while the
 * component is enabled. It shows a play count, success and miss values with a percent sign, and a
 * labelled mental value. A score band of that mental value chooses which mental image is visible.
 */
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackNationalFlagPage02 : MonoBehaviour
    {
        [SerializeField]
        private Text m_successText;

        [SerializeField]
        private Text m_missText;

        [SerializeField]
        private Text m_playText;

        [SerializeField]
        private Text m_mentalText;

        [SerializeField]
        private Image[] m_mentalImage;

        #region 이벤트 관리 
        /// <summary>
        /// All four handlers are removed in OnDisable, so static events stop reaching this page
        /// once it is disabled.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnNationalFlagGameSuccess += NationalFlagGameSuccess;
            FeedbackPageManager.OnNationalFlagGameMiss += NationalFlagGameMiss;
            FeedbackPageManager.OnNationalFlagGameNum += NationalFlagGameNum;
            FeedbackPageManager.OnNationalFlagGameAVE += NationalFlagGameAVE;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnNationalFlagGameSuccess -= NationalFlagGameSuccess;
            FeedbackPageManager.OnNationalFlagGameMiss -= NationalFlagGameMiss;
            FeedbackPageManager.OnNationalFlagGameNum -= NationalFlagGameNum;
            FeedbackPageManager.OnNationalFlagGameAVE -= NationalFlagGameAVE;
        }
        #endregion


        #region 이벤트 등록 함수 

        /// <summary>
        /// Written exactly as received, with no percent sign, unlike the two rate texts.
        /// </summary>
        private void NationalFlagGameNum(string data)
        {
            m_playText.text = data;
        }

        private void NationalFlagGameMiss(string data)
        {
            m_missText.text = data + "%";
        }

        private void NationalFlagGameSuccess(string data)
        {
            m_successText.text = data + "%";
        }

        /// <summary>
        /// The label and percent sign are set before parsing, so a non-numeric value still updates
        /// the text and hides every image before int.Parse throws.
        /// </summary>
        private void NationalFlagGameAVE(string data)
        {
            m_mentalText.text = "멘탈 효율도\n" + data + "%";

            // All images are hidden first so only the one chosen below stays visible.
            for (int i = 0; i < m_mentalImage.Length; i++)
            {
                m_mentalImage[i].gameObject.SetActive(false);
            }

            int _value = int.Parse(data);

            // Values of 80 and above show image 0, 40–79 show image 1, and below 40 show image 2;
            // for example, 45 shows image 1. m_mentalImage therefore needs at least three entries.
            if (_value >= 80)
            {
                m_mentalImage[0].gameObject.SetActive(true);
            }
            else if (_value >= 60)
            {
                m_mentalImage[1].gameObject.SetActive(true);
            }
            else if (_value >= 40)
            {
                m_mentalImage[1].gameObject.SetActive(true);
            }
            else if (_value >= 20)
            {
                m_mentalImage[2].gameObject.SetActive(true);
            }
            else
            {
                m_mentalImage[2].gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
