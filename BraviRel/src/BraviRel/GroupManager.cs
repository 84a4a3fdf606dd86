/*
 * Searches group names downloaded from the database and lists the matches in a scroll view.
 * ClickGroupEvent hides old results and shows the error image when the input is empty. Otherwise
 * it requests the group list with RequestDownloadGroupData as the callback. The callback filters
 * the names by the input text and fills a pool of row objects, creating rows only when the pool is
 * too short. Rows stay in m_list across searches; ClickGroupEvent, ReSetFindGroup and OnDisable
 * deactivate them, and nothing here destroys them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CyreNex;

namespace BraviRel
{
    public class GroupManager : MonoBehaviour
    {
        //InputField 컨트롤
        public InputField m_inputField;
        //그룹 프리팹
        public GameObject m_groupObject;
        //에러 Image
        public GameObject m_errorObject;
        //리스트 스크롤 뷰
        public GameObject m_scrollObject;
        public GameObject m_contentObject;

        /// <summary>
        /// Handlers return a bool, but the only invocation in this class discards it.
        /// </summary>
        public delegate bool ConnectDBEventHandler(bool result);

        /// <summary>
        /// Raised with false at the start of each download callback, before the request result is
        /// examined.
        /// </summary>
        public static event ConnectDBEventHandler OnConnectGroupDB;
        public static event ConnectDBEventHandler OnCheckGroupInternet;

        /// <summary>
        /// Pool of created group rows; index n holds the row for the n-th match of the latest
        /// search, and entries past the match count stay inactive.
        /// </summary>
        List<GameObject> m_list = new List<GameObject>();
        List<string> m_text = new List<string>();

        private void OnEnable()
        {
        }

        /// <summary>
        /// Hides every pooled row and clears the search box so the panel reopens empty.
        /// </summary>
        private void OnDisable()
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list[i].SetActive(false);
            }

            m_inputField.text = string.Empty;
        }

        /// <summary>
        /// Besides hiding the rows, switches each row's toggle off so no group stays selected after
        /// a reset.
        /// </summary>
        public void ReSetFindGroup(string text)
        {
            m_errorObject.SetActive(false);
            m_scrollObject.SetActive(false);
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list[i].GetComponentInChildren<Toggle>(true).isOn = false;
                m_list[i].SetActive(false);
            }
            m_inputField.text = string.Empty;
        }

        private void StartFindGroup()
        {

        }
        //Create DB Load Function
        public void ClickGroupEvent()
        {
            // Both views are toggled below, so the method logs and returns when either reference
            // is missing.
            if (m_errorObject == null || m_scrollObject == null)
            {
                Debug.Log("FindGroupScrollView::ClickGroupEvent - m_errorObject || m_scrollObject is null");
                return;
            }
            m_errorObject.SetActive(false);
            m_scrollObject.SetActive(false);


            // Rows from the previous search are hidden and unselected before the request, so they
            // do not appear beside the new outcome.
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list[i].GetComponentInChildren<Toggle>(true).isOn = false;
                m_list[i].SetActive(false);
            }

            // An empty search shows the error image and sends no request.
            if (m_inputField.text.Length <= 0)
            {
                //Error
                m_errorObject.SetActive(true);
                return;
            }

            //DB에서 그룹 데이터 불러오기
            //CyreNex::ConnectDB_DownloadGroupData
            BraviRelDBManager.Instance.ConnectDB_DownloadGroupData(Mflag_DB.mFlag.DownloadGroupData, string.Empty, RequestDownloadGroupData);
        }
        //Create DB Load Callback Function
        private void RequestDownloadGroupData(bool req, List<string> data)
        {
            //false 적용
            if (OnConnectGroupDB != null)
                OnConnectGroupDB(false);

            //DB 데이터 로드 종료

            if (req)//서버와의 통신에 성공했으면
            {
                // Each downloaded name gets a case-sensitive substring test against the input; num
                // counts matches and doubles as the pool index. Example: with 5 names, 3 matches
                // and 2 pooled rows, rows 0 and 1 are reused, row 2 is created, and num ends at 3.
                bool enableList = false;
                //inputField와 DB 데이터들을 비교
                int num = 0;
                for (int i = 0; i < data.Count; i++)
                {
                    // The input text is read when the callback runs, not when the request was
                    // sent.
                    if (data[i].Contains(m_inputField.text))
                    {
                        if (m_list.Count > num)
                        {
                            m_list[num].GetComponentInChildren<Text>(true).text = data[i];
                            m_list[num].SetActive(true);
                        }
                        else
                        {
                            // When the pool is shorter than the match count, a new row is created
                            // and appended, so the pool only grows.
                            GameObject go = Instantiate(m_groupObject);
                            go.transform.SetParent(m_contentObject.transform);
                            go.GetComponentInChildren<Text>(true).text = data[i];
                            // SetParent keeps the world transform by default, so scale and local
                            // position are reset to fit the content layout.
                            go.transform.localScale = Vector3.one;
                            go.GetComponent<RectTransform>().localPosition = Vector3.zero;
                            go.SetActive(true);
                            m_list.Add(go);
                        }

                        enableList = true;
                        num++;
                    }
                }

                // With no match, the error image is shown instead of the list.
                if (enableList)
                    m_scrollObject.SetActive(true);
                else
                    m_errorObject.SetActive(true);
            }
            else
            {
                // A failed request shows the retry popup instead of any result.
                BraviRelUIManager.Instance.SetPopupMessage("에러", "잠시 후 다시 시도해주세요.");
                BraviRelUIManager.Instance.StartFailPopupWindow();
            }
        }
    }
}
