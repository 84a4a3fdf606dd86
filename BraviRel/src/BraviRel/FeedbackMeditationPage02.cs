/*
 * Charts how meditation results changed across sessions whenever FeedbackPageManager raises its
 * meditation list event while this component is enabled. Meditation records are pulled from
 * BraviRelDBManager's player data and averaged in pairs. The last two averages set the change text
 * and the up/down images. Up to ten of the latest averages are plotted, and two labels show the
 * first and last plotted turn numbers.
 */
using ChartAndGraph;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace BraviRel
{
    public class FeedbackMeditationPage02 : MonoBehaviour
    {
        [SerializeField]
        private Text m_partText;

        [SerializeField]
        private GraphChart m_craphChart;

        public Image m_partImageUP;
        public Image m_partImageDOWN;

        public Text m_turnText01;
        public Text m_turnText02;

        /// <summary>
        /// Chart category that every update clears and refills.
        /// </summary>
        private readonly string m_player = "Player 1";

        /// <summary>
        /// Suffix appended to the turn numbers in both turn labels.
        /// </summary>
        private readonly string m_Turn = "회차";

        #region 이벤트 관리 
        /// <summary>
        /// Attached only while enabled and detached in OnDisable, so a hidden page holds no
        /// subscription on the static event.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnMeditationList += MeditationList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnMeditationList -= MeditationList;
        }
        #endregion


        #region 이벤트 등록 함수 
        private void MeditationList(List<int> data)
        {
            List<int> _list = new List<int>();

            List<float> _list2 = new List<float>();

            // A record counts when its key's two leading digits are at most
            // GetFeedbackPageManagerUserSet, field 2 equals "meditation", and field 0 as an
            // integer is below GetMentalGameKind; its field 4 is the collected value. Short keys
            // or non-numeric fields throw from Substring or int.Parse.
            foreach(string _key in CyreNex.BraviRelDBManager.Instance.GetPlayerData.Keys)
            {
                if (DataManagementManager.Instance.GetFeedbackPageManagerUserSet >= int.Parse(_key.Substring(0, 2)))
                {
                    if (CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][2] == "meditation" && int.Parse(CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][0]) < DataManagementManager.Instance.GetMentalGameKind)
                    {
                        _list.Add(int.Parse(CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][4]));
                    }
                }
            }

            // Consecutive pairs are averaged and a leftover single value is discarded, so 50, 60,
            // 90 yields only 55.
            int _num = 0;
            int _count = 0;
            for (int i = 0; i < _list.Count; ++i)
            {
                _count++;
                _num += _list[i];
                if (_count == 2)
                {
                    _list2.Add(_num * 0.5f);
                    _num = 0;
                    _count = 0;
                }
            }

            // Two or more averages are needed to compute a change; with none, the page is left as
            // it is.
            if (_list2.Count > 1)
            {
                //마지막 2
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);

                // The earlier average minus the latest gives the change, so a fall is positive.
                // For example, 60 then 75 gives -15, shown as "15" with the UP image, while 75
                // then 60 shows "15" with the DOWN image and a tie hides both images.
                float _score = _list2[_list2.Count - 2];
                float _score2 = _list2[_list2.Count - 1];
                float _score3 = _score - _score2;

                m_partText.text = Math.Abs(_score3).ToString("N0");

                if (_score3 > 0)
                {
                    m_partImageUP.gameObject.SetActive(false);
                    m_partImageDOWN.gameObject.SetActive(true);
                }
                else if (_score3 < 0)
                {
                    m_partImageUP.gameObject.SetActive(true);
                    m_partImageDOWN.gameObject.SetActive(false);
                }
                else
                {
                    m_partImageUP.gameObject.SetActive(false);
                    m_partImageDOWN.gameObject.SetActive(false);
                }

                m_craphChart.DataSource.HorizontalViewSize = _list2.Count - 1;

                // The plotted window is capped at ten: _num6 is where it starts in _list2 and
                // _num7 is its length, and the view size is _num7 - 1 to fit x from 0 upward. With
                // 12 averages, indices 2 to 11 are drawn and the labels run from turn 3 to turn
                // 12. With 3 averages, the labels run from turn 1 to turn 3.
                int _num6 = _list2.Count - 10;
                int _num7 = _list2.Count;

                if (_num6 <= 0)
                {
                    _num6 = 0;
                }

                if (_num7 > 10)
                {
                    _num7 = 10;
                    m_craphChart.DataSource.HorizontalViewSize = _num7 - 1;
                }

                m_turnText01.text = (_num6 + 1).ToString() + m_Turn;

                for (int i = 0; i < _num7; ++i)
                {
                    // Overwritten on each pass, so it ends on the last plotted turn.
                    m_turnText02.text = (_num6 + 1).ToString() + m_Turn;

                    double _number5 = i * 1.0f;
                    double _val2 = _list2[_num6] * 1f;
                    _num6++;
                    m_craphChart.DataSource.AddPointToCategory(m_player, _number5, _val2, -1);
                }


                m_craphChart.DataSource.EndBatch();
            }
            else if (_list2.Count > 0)
            {
                m_partText.text = Math.Abs(_list2[0]).ToString("N0");
                m_partImageUP.gameObject.SetActive(true);
                m_partImageDOWN.gameObject.SetActive(false);
            }

        }

        #endregion

    }
}
