/*
 * Shows one countdown signal object at a time (3, 2, 1, go, end) in response to
 * GameManager.OnStartCount. The serialized objects are gathered once into a list whose order
 * matches the Signal enum. All of them are hidden on enable, on disable and before each new signal
 * is shown.
 */
using BraviRel;
using BraviRel_Game;
using System.Collections.Generic;
using UnityEngine;

namespace BraviRel_Main
{
    public class GameUiManager : MonoBehaviour
    {
        // 애니 UI 오브젝트
        [SerializeField]
        private GameObject m_num3;
        [SerializeField]
        private GameObject m_num2;
        [SerializeField]
        private GameObject m_num1;
        [SerializeField]
        private GameObject m_go;
        [SerializeField]
        private GameObject m_end;
        
        // 위 오브젝트 묶는 리스트
        private List<GameObject> m_signalObject = null;

        /// <summary>
        /// Each value's integer is the index into m_signalObject, so this order must match the Add
        /// order in OnEnable; for example, go is 3 and selects m_go.
        /// </summary>
        public enum Signal
        {
            num3,
            num2,
            num1,
            go,
            end
        }

        #region Function

        private void OnEnable()
        {
            //카운트 UI
            GameManager.OnStartCount += StartCountUiOn;

            // 시그널 UI
            if (m_signalObject == null)
            {
                // The list is built only on the first enable and is kept across later disable and
                // enable cycles.
                m_signalObject = new List<GameObject>();
                m_signalObject.Add(m_num3);
                m_signalObject.Add(m_num2);
                m_signalObject.Add(m_num1);
                m_signalObject.Add(m_go);
                m_signalObject.Add(m_end);
            }

            for (int i = 0; i < m_signalObject.Count; ++i)
            {
                m_signalObject[i].SetActive(false);
            }
        }

        private void OnDisable()
        {
            //카운트 UI
            GameManager.OnStartCount -= StartCountUiOn;

            for (int i = 0; i < m_signalObject.Count; ++i)
            {
                m_signalObject[i].SetActive(false);
            }
        }

        private void StartCountUiOn(Signal num)
        {
            for (int i = 0; i < m_signalObject.Count; ++i)
            {
                m_signalObject[i].SetActive(false);
            }
            // Everything is hidden first, so only the requested signal stays visible; for example,
            // end (4) replaces the go object shown before it.
            m_signalObject[(int)num].SetActive(true);
        }
        #endregion
    }
}
