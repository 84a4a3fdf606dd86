/*
 * Sends requests to the game server and turns each reply into a callback. Every ConnectDB_* method
 * starts RequestDB as a coroutine on this singleton, then adapts the reply's values to its own
 * callback shape: the first value, all values, or none. RequestDB waits one frame, calls
 * DBConnectManager.ConnectDB with the flag number and data, and splits DBConnectManager.response
 * on ':'. Downloaded play records are kept in m_playerData, which a successful player-data
 * download replaces as a whole.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using BraviRel_Main;
using BraviRel_Title;

namespace CyreNex
{
    /// <summary>
    /// 게임 서버와 통신하는 매니저
    /// 요청은 "mFlag번호:데이터", 응답은 "true" 또는 "false" 뒤에 ':'로 구분된 값
    /// </summary>
    public class BraviRelDBManager : MonoBehaviour
    {
        private static BraviRelDBManager _instance;

        public delegate void MainPopupEventHandler(MainPopupManager.MainPopupUI mainPopupUI);
        public static event MainPopupEventHandler OnMainPopupOn;
        public static event MainPopupEventHandler OnMainPopupOff;

        public delegate void TitlePopupEventHandler(TitlePopupManager.TitlePopupUI titlePopupUI, string message);
        public static event TitlePopupEventHandler OnSetTitlePopup;

        public delegate void TitlePopupButtonEventHandler(TitlePopupManager.TitlePopupUI titlePopupUI);
        public static event TitlePopupButtonEventHandler OnTitlePopupButtonClick;

        /// <summary>
        /// 유저의 게임 기록 [SSOO] = { 게임, 난이도, 마음상태, 총점, 평균 마음값, 카운트(a!b!c) }
        /// </summary>
        private Dictionary<string, List<string>> m_playerData = new Dictionary<string, List<string>>();

        public static BraviRelDBManager Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(BraviRelDBManager)) as BraviRelDBManager;
                    // A newly created instance is kept across scene loads, so coroutines running
                    // on it are not cut off by a scene change; an instance found in the scene is
                    // not marked here.
                    if (!_instance)
                    {
                        GameObject dSingletonObj = new GameObject();
                        dSingletonObj.name = "BraviRelDBManager";

                        _instance = dSingletonObj.AddComponent(typeof(BraviRelDBManager)) as BraviRelDBManager;
                        DontDestroyOnLoad(dSingletonObj);
                    }
                }
                return _instance;
            }
        }

        public Dictionary<string, List<string>> GetPlayerData
        {
            // Returns the live dictionary, so callers see it cleared and refilled by later
            // downloads.
            get { return m_playerData; }
        }

        /// <summary>
        /// "SSOO_게임_난이도_마음상태_총점_평균_카운트" 기록 하나를 저장
        /// </summary>
        public void SavaPlayerData(string data)
        {
            // For example, "0102_3_1_0_850_62_4!2!1" becomes key "0102" with list
            // ["3","1","0","850","62","4!2!1"]; the '!'-joined counts stay one field.
            string[] fields = data.Split('_');
            // Assigned by key, so a later record with the same key replaces the earlier list.
            m_playerData[fields[0]] = fields.Skip(1).ToList();
        }

        public void ConnectDB_CheckID(Mflag_DB.mFlag mFlag, string data, System.Action<bool, string> result)
        {
            // Passes the first value after the true/false flag, or an empty string when there is
            // none: "true:abc" gives (true, "abc") and "false" gives (false, "").
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req, answer.FirstOrDefault() ?? string.Empty)));
        }

        public void ConnectDB_UploadSignupData(Mflag_DB.mFlag mFlag, string data, System.Action<bool> result)
        {
            // Only the true/false outcome is passed on; any values after it are dropped.
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req)));
        }

        public void ConnectDB_Login(Mflag_DB.mFlag mFlag, string data, System.Action<bool, string> result)
        {
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req, answer.FirstOrDefault() ?? string.Empty)));
        }

        public void ConnectDB_FindID(Mflag_DB.mFlag mFlag, string data, System.Action<bool, string> result)
        {
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req, answer.FirstOrDefault() ?? string.Empty)));
        }

        public void ConnectDB_FindPW(Mflag_DB.mFlag mFlag, string data, System.Action<bool> result)
        {
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req)));
        }

        public void ConnectDB_DownloadGroupData(Mflag_DB.mFlag mFlag, string data, System.Action<bool, List<string>> result)
        {
            // Every value after the true/false flag becomes one list entry, in reply order.
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req, answer.ToList())));
        }

        public void ConnectDB_UploadPlaylist(Mflag_DB.mFlag mFlag, string data, System.Action<bool> result)
        {
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req)));
        }

        /// <summary>
        /// 응답: 플레이리스트("GGMM/GGMM/..."), 마지막으로 플레이한 순서(SSOO, 없으면 빈값)
        /// </summary>
        public void ConnectDB_DownloadPlaylist(Mflag_DB.mFlag mFlag, string data, System.Action<bool, string, string> result)
        {
            StartCoroutine(RequestDB(mFlag, data, (req, answer) =>
            {
                // Needs exactly two values. "true:0101/0203:0102" gives both strings and
                // "true:0101/0203:" gives an empty order, but a one-value reply is reported as
                // false even though the server said true.
                bool isList = req && answer.Length == 2;
                result(isList, isList ? answer[0] : string.Empty, isList ? answer[1] : string.Empty);
            }));
        }

        public void ConnectDB_UploadGameData(Mflag_DB.mFlag mFlag, string data, System.Action<bool> result)
        {
            StartCoroutine(RequestDB(mFlag, data, (req, answer) => result(req)));
        }

        /// <summary>
        /// 유저가 올린 기록으로 GetPlayerData를 채우고 회차 문구를 콜백에 넘김
        /// </summary>
        public void ConnectDB_DownloadPlayerData(string userID, string order, string roundText, System.Action<bool, string> result)
        {
            StartCoroutine(RequestDB(Mflag_DB.mFlag.DownloadMental_GameData, userID, (req, answer) =>
            {
                if (req)
                {
                    // Cleared only on success, so a failed download leaves the earlier records in
                    // place; roundText is passed back unchanged either way.
                    m_playerData.Clear();
                    foreach (string data in answer)
                    {
                        SavaPlayerData(data);
                    }
                }
                result(req, roundText);
            }));
        }

        /// <summary>
        /// 다음 프레임에 요청을 보내고 응답을 콜백에 넘김
        /// </summary>
        private IEnumerator RequestDB(Mflag_DB.mFlag mFlag, string data, System.Action<bool, string[]> result)
        {
            // Defers the request one frame, so callbacks never run inside the ConnectDB_* call
            // that started them.
            yield return null;

            // Cleared first so that a reply left from an earlier request is not read again.
            DBConnectManager.response = string.Empty;
            DBConnectManager.ConnectDB((int)mFlag + ":" + data);

            // The reply is read right after ConnectDB returns. If it is still empty, Split gives
            // one empty entry, so the result is false with no values.
            string[] answer = DBConnectManager.response.Split(':');
            result(answer[0] == "true", answer.Skip(1).ToArray());
        }
    }
}
