/*
 * Shows how a player's focus results changed between sessions, rebuilt whenever
 * FeedbackPageManager raises its focus list event while this component is enabled. Matching
 * records are read from BraviRelDBManager's player data and averaged in consecutive pairs. The
 * last two averages set the change text and which arrow image is visible. Up to the ten latest
 * averages are plotted on the graph, with the first and last shown turn numbers written to two
 * labels.
 */
using ChartAndGraph;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackFocusPage02 : MonoBehaviour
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
        /// Static events keep their subscribers, so the handlers are attached here and removed in
        /// OnDisable; without that removal a disabled or destroyed page would still be called.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnFocusAVE += FocusAVE;
            FeedbackPageManager.OnFocusList += FocusList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnFocusAVE -= FocusAVE;
            FeedbackPageManager.OnFocusList -= FocusList;
        }
        #endregion


        #region 이벤트 등록 함수 
        private void FocusList(List<int> data)
        {
            List<int> _list = new List<int>();

            List<float> _list2 = new List<float>();

            // A record is kept when the number in the first two characters of its key is at most
            // GetFeedbackPageManagerUserSet, field 2 is "focus", and field 0 parsed as an integer
            // is below GetMentalGameKind; field 4 is the value collected. A key shorter than two
            // characters makes Substring throw, and a non-numeric field makes int.Parse throw.
            foreach (string _key in CyreNex.BraviRelDBManager.Instance.GetPlayerData.Keys)
            {
                if (DataManagementManager.Instance.GetFeedbackPageManagerUserSet >= int.Parse(_key.Substring(0, 2)))
                {
                    if (CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][2] == "focus" && int.Parse(CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][0]) < DataManagementManager.Instance.GetMentalGameKind)
                    {
                        _list.Add(int.Parse(CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][4]));
                    }
                }
            }

            // Values are averaged two at a time and a trailing odd value is dropped, so 70, 90,
            // 60, 80, 55 gives averages 80 and 70, and 55 is ignored.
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

            // Needs at least two averages to show a change; with none, the page is left as it is.
            if (_list2.Count > 1)
            {
                //마지막 2
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);

                // The change is the earlier average minus the latest, so a drop is positive. For
                // example, 80 then 70 gives 10 with the DOWN image, 70 then 80 gives -10 shown as
                // "10" with the UP image, and equal averages hide both images.
                float _score = _list2[_list2.Count - 2];
                float _score2 = _list2[_list2.Count - 1];
                float _score3 = _score - _score2;

                // Only the magnitude is written, with no decimals; the direction comes from the
                // image.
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

                // _num6 is the index of the first plotted average and _num7 the number of points,
                // capped at ten, with the view size one less so x runs from 0 to _num7 - 1. With
                // 13 averages, indices 3 to 12 are plotted at x 0 to 9 and the labels read turn 4
                // to turn 13. With 4 averages, all of them are plotted, from turn 1 to turn 4.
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
                    // Rewritten on every pass, so after the loop it holds the turn number of the
                    // last plotted average.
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
        private void FocusAVE(string data)
        {
        }
        #endregion

    }
}
