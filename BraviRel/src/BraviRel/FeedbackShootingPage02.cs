/*
 * Fills the shooting game detail texts from four FeedbackPageManager string events while the
 * component is enabled. Go and no-go values get a percent sign, the miss value is shown as
 * received, and a labelled mental value is shown. A band of that mental value selects one of the
 * mental images.
 */
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackShootingPage02 : MonoBehaviour
    {
        [SerializeField]
        private Text m_goText;

        [SerializeField]
        private Text m_nogoText;

        [SerializeField]
        private Text m_missText;

        [SerializeField]
        private Text m_mentalText;


        [SerializeField]
        private Image[] m_mentalImage;

        #region 이벤트 관리 
        /// <summary>
        /// Every handler is removed in OnDisable, so static events no longer reach a disabled page.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnShootingGameGo += ShootingGameGo;
            FeedbackPageManager.OnShootingGameNogo += ShootingGameNogo;
            FeedbackPageManager.OnShootingGameMiss += ShootingGameMiss;
            FeedbackPageManager.OnShootingGameAVE += ShootingGameAVE;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnShootingGameGo -= ShootingGameGo;
            FeedbackPageManager.OnShootingGameNogo -= ShootingGameNogo;
            FeedbackPageManager.OnShootingGameMiss -= ShootingGameMiss;
            FeedbackPageManager.OnShootingGameAVE -= ShootingGameAVE;
        }
        #endregion


        #region 이벤트 등록 함수 
        /// <summary>
        /// Shown as received; only the go and no-go texts get a percent sign.
        /// </summary>
        private void ShootingGameMiss(string data)
        {
            m_missText.text = data;
        }

        private void ShootingGameNogo(string data)
        {
            m_nogoText.text = data + "%";
        }

        private void ShootingGameGo(string data)
        {
            m_goText.text = data + "%";
        }

        /// <summary>
        /// Text is set before parsing, so non-numeric input still updates the label and hides all
        /// images before int.Parse throws.
        /// </summary>
        private void ShootingGameAVE(string data)
        {
            m_mentalText.text = "멘탈 효율도\n" + data + "%";

            // Every image is hidden so only the one picked below remains visible.
            for (int i = 0; i < m_mentalImage.Length; i++)
            {
                m_mentalImage[i].gameObject.SetActive(false);
            }

            int _value = int.Parse(data);

            // Values of 80 and above show image 0, 40–79 show image 1, and anything below 40 shows
            // image 2; for example, 61 shows image 1. The array must hold at least three images.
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
