/*
 * Charts how national flag game scores changed across sessions whenever FeedbackPageManager raises
 * its score list event while this component is enabled. Records for that game are read from
 * BraviRelDBManager's player data and averaged in pairs. The last two averages set the change text
 * and arrow images. Up to ten recent averages are plotted, with the first and last plotted turn
 * numbers written to two labels.
 */
using ChartAndGraph;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel
{
    public class FeedbackNationalFlagPage03 : MonoBehaviour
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
        /// Detached in OnDisable so a disabled page is not called by the static event.
        /// </summary>
        void OnEnable()
        {
            FeedbackPageManager.OnNationalFlagGameScoreList += NationalFlagGameScoreList;
        }

        void OnDisable()
        {
            FeedbackPageManager.OnNationalFlagGameScoreList -= NationalFlagGameScoreList;
        }
        #endregion


        #region 이벤트 등록 함수 
        private void NationalFlagGameScoreList(List<int> data)
        {
            List<int> _list = new List<int>();

            List<float> _list2 = new List<float>();

            // A record is kept when its key's first two characters, as a number, are at most
            // GetFeedbackPageManagerUserSet and its field 0 equals the NationalFlagGame game code;
            // the score comes from field 3. There is no check on field 2 here. Substring throws on
            // keys shorter than two characters, and int.Parse throws on non-numeric text.
            foreach (string _key in CyreNex.BraviRelDBManager.Instance.GetPlayerData.Keys)
            {
                if (DataManagementManager.Instance.GetFeedbackPageManagerUserSet >= int.Parse(_key.Substring(0, 2)))
                {
                    if (int.Parse(CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][0]) == (int)BraviRel_Main.GameManager.GameCode.NationalFlagGame)
                    {
                        _list.Add(int.Parse(CyreNex.BraviRelDBManager.Instance.GetPlayerData[_key][3]));
                    }
                }
            }

            // Scores are averaged in consecutive pairs and an unpaired last score is dropped, so
            // 40, 60, 90, 70, 20 gives 50 and 80.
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

            // With no average, the page is left as it is.
            if (_list2.Count > 1)
            {
                //마지막 2
                m_craphChart.DataSource.StartBatch();
                m_craphChart.DataSource.ClearCategory(m_player);

                // The change is the earlier average minus the latest. For example, 50 then 80
                // gives -30, shown as "30" with the UP image; 80 then 50 gives "30" with the DOWN
                // image; and equal averages hide both images.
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

                // At most ten points are drawn, starting at index _num6 of _list2, with the view
                // size one less than the point count. With 15 averages, indices 5 to 14 are
                // plotted at x 0 to 9 and labelled turn 6 to turn 15. With 2 averages, both are
                // shown, as turn 1 and turn 2.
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
                    // Reassigned each iteration, so it ends on the last plotted turn number.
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
