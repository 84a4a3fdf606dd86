/*
 * Drives the main scene's popups by setting the AniOn bool on each popup's Animator. Requests come
 * from events on BraviRelButtonManager_Main, GameManager and BraviRelDBManager. Closing starts a
 * half-second coroutine that then raises OnOffUI and, for GameOff and Set, clears
 * GameManager.Instance.SetButtonStop. Set and InternetError objects are also activated when
 * opened, and Set is deactivated after it closes. GameStop shows the Thinkgear state object that
 * matches the reported state, but only while GameManager reports a game loaded.
 */
using CyreNex;
using BraviRel;
using System.Collections;
using UnityEngine;

namespace BraviRel_Main
{
    public class MainPopupManager : MonoBehaviour
    {
        [SerializeField]
        private Animator m_gameStart;
        [SerializeField]
        private Animator m_gameOff;
        [SerializeField]
        private Animator m_singleGameFeedback;
        [SerializeField]
        private Animator m_set;

        [SerializeField]
        private GameObject m_thinkgearPower;
        [SerializeField]
        private GameObject m_thinkgearPoor;
        [SerializeField]
        private GameObject m_thinkgearDesorption;

        [SerializeField]
        private Animator m_internetError;

        public enum MainPopupUI
        {
            GameStart,
            GameOff,
            SingleGameFeedback,
            Set,
            InternetError
        }

        /// <summary>
        /// Raised with the closed popup only after the 0.5 s close delay, not when AniOn is
        /// cleared.
        /// </summary>
        public delegate void MainPopupManagerEventHandler(MainPopupUI mainPopupUI);
        public static event MainPopupManagerEventHandler OnOffUI;

        /// <summary>
        /// Parameter name shared by every popup Animator, so each controller must define a bool
        /// called AniOn.
        /// </summary>
        private readonly string m_AniOn = "AniOn";

        /// <summary>
        /// One cached wait is reused by every close coroutine. Its 0.5 s is the gap between
        /// clearing AniOn and running the OnOffUI and cleanup step.
        /// </summary>
        WaitForSeconds m_wait = new WaitForSeconds(0.5f);
        
        #region Function

        private void OnEnable()
        {
            BraviRelButtonManager_Main.OnSetMainPopup += SetMainPopupUI;
            BraviRelButtonManager_Main.OnOffMainPopup += MainPopupUIOff;

            // Three sources share the same two handlers, so a popup opened by one source can be
            // closed by another.
            GameManager.OnMainPopupOff += MainPopupUIOff;
            GameManager.OnMainPopupOn += SetMainPopupUI;
            GameManager.OnGameStop += GameStop;

            BraviRelDBManager.OnMainPopupOn += SetMainPopupUI;
            BraviRelDBManager.OnMainPopupOff += MainPopupUIOff;
        }

        private void OnDisable()
        {
            BraviRelButtonManager_Main.OnSetMainPopup -= SetMainPopupUI;
            BraviRelButtonManager_Main.OnOffMainPopup -= MainPopupUIOff;
            
            GameManager.OnMainPopupOff -= MainPopupUIOff;
            GameManager.OnMainPopupOn -= SetMainPopupUI;
            GameManager.OnGameStop -= GameStop;

            BraviRelDBManager.OnMainPopupOn -= SetMainPopupUI;
            BraviRelDBManager.OnMainPopupOff -= MainPopupUIOff;
        }

        /// <summary>
        /// For Poor, Desorption and Power, exactly one of the three objects is shown and active is
        /// ignored. For any other state all three follow active. Nothing changes while GetGameLoad
        /// is false.
        /// </summary>
        private void GameStop(bool active, BraviRelThinkgearManager.ThinkgearStateType thinkgearStateType)
        {
            if (thinkgearStateType == BraviRelThinkgearManager.ThinkgearStateType.Poor)
            {
                if (GameManager.Instance.GetGameLoad)
                {
                    m_thinkgearPoor.SetActive(true);
                    m_thinkgearPower.SetActive(false);
                    m_thinkgearDesorption.SetActive(false);
                }
            }
            else if (thinkgearStateType == BraviRelThinkgearManager.ThinkgearStateType.Desorption)
            {
                if (GameManager.Instance.GetGameLoad)
                {
                    m_thinkgearPoor.SetActive(false);
                    m_thinkgearPower.SetActive(false);
                    m_thinkgearDesorption.SetActive(true);
                }
            }
            else if (thinkgearStateType == BraviRelThinkgearManager.ThinkgearStateType.Power)
            {
                if (GameManager.Instance.GetGameLoad)
                {
                    m_thinkgearPoor.SetActive(false);
                    m_thinkgearPower.SetActive(true);
                    m_thinkgearDesorption.SetActive(false);
                }
            }
            else
            {
                if (GameManager.Instance.GetGameLoad)
                {
                    m_thinkgearPower.SetActive(active);
                    m_thinkgearPoor.SetActive(active);
                    m_thinkgearDesorption.SetActive(active);
                }
            }
        }

        private void MainPopupUIOff(MainPopupUI mainPopupUI)
        {
            switch (mainPopupUI)
            {
                case MainPopupUI.GameStart:
                    m_gameStart.SetBool(m_AniOn, false);
                    break;
                case MainPopupUI.GameOff:
                    m_gameOff.SetBool(m_AniOn, false);
                    break;
                case MainPopupUI.SingleGameFeedback:
                    m_singleGameFeedback.SetBool(m_AniOn, false);
                    break;
                case MainPopupUI.Set:
                    m_set.SetBool(m_AniOn, false);
                    break;
                case MainPopupUI.InternetError:
                    m_internetError.SetBool(m_AniOn, false);
                    break;
                default:
                    break;
            }

            // The coroutine runs on this MonoBehaviour. If its GameObject is deactivated within
            // 0.5 s, the coroutine stops, and OnOffUI and the SetButtonStop reset do not happen.
            StartCoroutine(RunMainPopupUIOff(mainPopupUI));
        }

        private IEnumerator RunMainPopupUIOff(MainPopupUI mainPopupUI)
        {
            yield return m_wait;

            // The event is null when nothing is subscribed, so it is raised only after this check.
            if (OnOffUI != null)
            {
                OnOffUI(mainPopupUI);
            }

            if (mainPopupUI == MainPopupUI.GameOff)
            {
                GameManager.Instance.SetButtonStop = false;
            }

            if (mainPopupUI == MainPopupUI.Set)
            {
                GameManager.Instance.SetButtonStop = false;
                // The Set object is turned off only after the delay, so its close animation can
                // play first.
                m_set.gameObject.SetActive(false);
            }
        }

        private void SetMainPopupUI(MainPopupUI mainPopupUI)
        {
            Debug.Log("mainPopupUI : " + mainPopupUI);

            switch (mainPopupUI)
            {
                case MainPopupUI.GameStart:
                    m_gameStart.SetBool(m_AniOn, true);
                    break;
                case MainPopupUI.GameOff:
                    m_gameOff.SetBool(m_AniOn, true);
                    break;
                case MainPopupUI.SingleGameFeedback:
                    m_singleGameFeedback.SetBool(m_AniOn, true);
                    break;
                case MainPopupUI.Set:
                    // The object is activated before AniOn is set so its Animator can run.
                    // InternetError does the same, but this class never deactivates it.
                    m_set.gameObject.SetActive(true);
                    m_set.SetBool(m_AniOn, true);
                    break;
                case MainPopupUI.InternetError:
                    m_internetError.gameObject.SetActive(true);
                    m_internetError.SetBool(m_AniOn, true);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
