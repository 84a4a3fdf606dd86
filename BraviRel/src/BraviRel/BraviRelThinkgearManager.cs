/*
 * Turns connection and mind-data callbacks from ZenroRixManager into static events that any
 * listener can subscribe to. On enable it attaches its two handlers and then calls Initialize on
 * the thinkgear command, and on disable it detaches them. A failed connection raises the Power
 * state. Each mind-data sample is sorted by its signal value into Good, Desorption or Poor, and
 * only Good samples are also passed on through OnThinkgearGoodEvent.
 */
using UnityEngine;

namespace BraviRel
{
    public class BraviRelThinkgearManager : MonoBehaviour
    {
        /// <summary>
        /// Good, Poor, Desorption and Power are raised by this class; None is never raised here.
        /// </summary>
        public enum ThinkgearStateType
        {
            Good = 0,
            Poor = 1,
            Desorption = 2,
            Power = 3,
            None = 4
        }
    
        public delegate void BraviRelThinkgearEventHandler(ThinkgearStateType thinkgearStateType);
        /// <summary>
        /// Static, so listeners get states from whichever instance is enabled without holding a
        /// reference to it.
        /// </summary>
        public static event BraviRelThinkgearEventHandler OnThinkgearState;

        public delegate void ThinkgearScoreEventHandler(MindData.MindDataType mindData);
        public static event ThinkgearScoreEventHandler OnThinkgearGoodEvent;

        #region [AddEventHandler]
        void OnEnable()
        {
            ZenroRix.ZenroRixManager.OnConnectionStates += EnabledThinkgear;
            ZenroRix.ZenroRixManager.OnMindData += GetMindData;

            // Runs on every enable, after both handlers are attached.
            ZenroRix.ZenroRixManager.Instance.GetThinkgearManager.GetCommand.Initialize();
        }
        #endregion
        #region [RemoveEventHandler]
        void OnDisable()
        {
            ZenroRix.ZenroRixManager.OnConnectionStates -= EnabledThinkgear;
            ZenroRix.ZenroRixManager.OnMindData -= GetMindData;
        }
        #endregion

        /// <summary>
        /// Only a false result raises an event (Power); a true result raises nothing.
        /// </summary>
        private void EnabledThinkgear(bool result)
        {
            // 작동 불가
            if (!result)
            {
                // 파워를 키라.
                if (OnThinkgearState != null)
                {
                    OnThinkgearState(ThinkgearStateType.Power);
                }
            }
            else
            {
                // 성공
            }
        }

        /// <summary>
        /// The signal value picks the state: 0 gives Good and also forwards the sample, 200 gives
        /// Desorption, and any other value, such as 50, gives Poor.
        /// </summary>
        private void GetMindData(MindData.MindDataType mindData)
        {
            // 뇌파의 품질 (Good)
            if (mindData.Get_PoolSignal() == 0)
            {
                // Good State
                if (OnThinkgearState != null)
                {
                    OnThinkgearState(ThinkgearStateType.Good);
                }

                if(OnThinkgearGoodEvent != null)
                {
                    OnThinkgearGoodEvent(mindData);
                }
            }
            // 뇌파의 품질 (Desorption)
            else if(mindData.Get_PoolSignal() == 200)
            {
                if (OnThinkgearState != null)
                {
                    OnThinkgearState(ThinkgearStateType.Desorption);
                }
            }
            else
            {
                // Poor State
                if (OnThinkgearState != null)
                {
                    OnThinkgearState(ThinkgearStateType.Poor);
                }
            }
        }
    }
}
