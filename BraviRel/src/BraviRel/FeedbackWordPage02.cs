/*
 * Shows word-game feedback on a UI page: play count, success and miss percentages, and a mental
 * efficiency score with a matching tier image. The handlers are attached to FeedbackPageManager's
 * static events only while this object is enabled, so values are shown only while the page is
 * active. Each handler overwrites its own text on every call, and WordGameAVE also switches which
 * tier image is visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackWordPage02 : MonoBehaviour
    {
        [SerializeField] private Text m_successText;
        [SerializeField] private Text m_missText;
        [SerializeField] private Text m_playText;
        [SerializeField] private Text m_mentalText;
        /// <summary>
        /// Tier images chosen by score; WordGameAVE indexes 0 to 2, so the array needs at least
        /// three entries.
        /// </summary>
        [SerializeField] private Image[] m_mentalImage;

        private void OnEnable()
        {
            FeedbackPageManager.OnWordGameSuccess += WordGameSuccess;
            FeedbackPageManager.OnWordGameMiss += WordGameMiss;
            FeedbackPageManager.OnWordGameNum += WordGameNum;
            FeedbackPageManager.OnWordGameAVE += WordGameAVE;
        }

        private void OnDisable()
        {
            // The events are static, so without removing the handlers a disabled or destroyed page
            // would keep being called.
            FeedbackPageManager.OnWordGameSuccess -= WordGameSuccess;
            FeedbackPageManager.OnWordGameMiss -= WordGameMiss;
            FeedbackPageManager.OnWordGameNum -= WordGameNum;
            FeedbackPageManager.OnWordGameAVE -= WordGameAVE;
        }

        /// <summary>
        /// 게임 횟수 표시
        /// </summary>
        private void WordGameNum(string data)
        {
            m_playText.text = data;
        }

        /// <summary>
        /// 게임 방해율 표시
        /// </summary>
        private void WordGameMiss(string data)
        {
            // The value arrives already formatted as a number; only the percent sign is added
            // here.
            m_missText.text = data + "%";
        }

        /// <summary>
        /// 게임 성공률 표시
        /// </summary>
        private void WordGameSuccess(string data)
        {
            m_successText.text = data + "%";
        }

        /// <summary>
        /// 멘탈 효율도 이미지 및 점수 표시
        /// </summary>
        private void WordGameAVE(string data)
        {
            m_mentalText.text = "멘탈 효율도\n" + data + "%";

            for (int i = 0; i < m_mentalImage.Length; i++)
            {
                // Hide every image first so that exactly one tier image stays visible, even after
                // repeated calls.
                m_mentalImage[i].gameObject.SetActive(false);
            }

            // The data must be an integer string; int.Parse throws on something like "72.5" or an
            // empty string, after the text above has already been set.
            int dataScore = int.Parse(data);

            // Mapping: 80 and up shows image 0, 40 to 79 shows image 1, below 40 shows image 2;
            // for example 65 shows image 1 and 25 shows image 2.
            if (dataScore >= 80)
            {
                m_mentalImage[0].gameObject.SetActive(true);
            }
            else if (dataScore >= 60)
            {
                m_mentalImage[1].gameObject.SetActive(true);
            }
            else if (dataScore >= 40)
            {
                m_mentalImage[1].gameObject.SetActive(true);
            }
            else if (dataScore >= 20)
            {
                m_mentalImage[2].gameObject.SetActive(true);
            }
            else
            {
                m_mentalImage[2].gameObject.SetActive(true);
            }
        }
    }
}
