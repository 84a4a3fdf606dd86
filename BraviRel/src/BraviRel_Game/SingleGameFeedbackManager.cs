/*
 * Collects the integer mind values broadcast by the game manager into a list, clears it on every
 * game start, and exposes it for the feedback graph to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraviRel_Game
{
	public class SingleGameFeedbackManager : MonoBehaviour
	{
        private List<int> list;
        private int m_count;
        public List<int> GetGraphList
        {
            get
            {
                return this.list;
            }
        }

        private void OnEnable()
        {
            if (list == null)
            {
                this.list = new List<int>();
            }

            BraviRel_Main.GameManager.OnGameStart += GameStart;
            BraviRel_Main.GameManager.OnMindData += SetMindData;
        }

        private void OnDisable()
        {
            BraviRel_Main.GameManager.OnGameStart -= GameStart;
            BraviRel_Main.GameManager.OnMindData -= SetMindData;
        }

        private void SetMindData(int mindData)
        {
            // m_count is checked before it is incremented, so values are accepted while it is 0 to
            // 60: at most 61 entries per game.
            if(m_count > 60)
            {
                return;
            }

            m_count++;

            list.Add(mindData);
        }

        private void GameStart()
        {
            list.Clear();
            m_count = 0;
        }
    }
}
