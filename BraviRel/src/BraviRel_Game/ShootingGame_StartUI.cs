/*
 * Prepares the shooting game's start UI. On enable, every discus image gets the sprite whose index
 * is returned by the OnTargetNum handler. When the countdown reaches go, the animator is switched
 * on. Disabling resets the scale and switches the animator off, so the animation plays again from
 * the next go.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace BraviRel_Game
{
    public class ShootingGame_StartUI : MonoBehaviour
    {
        public delegate int StartUIEventHandler();
        /// <summary>
        /// The value returned by the handler is used as an index into m_discusSprite, so it must
        /// fall within that list. With several subscribers, only the last handler's return value is
        /// used.
        /// </summary>
        public static event StartUIEventHandler OnTargetNum;

        [SerializeField]
        private Image[] m_discusImage;
        [SerializeField]
        private List<Sprite> m_discusSprite = new List<Sprite>();
        [SerializeField]
        private Animator m_animator;
        private void OnEnable()
        {
            BraviRel_Main.GameManager.OnStartCount += StartCountUiOn;
            // With no subscriber, the images keep whatever sprites they already have.
            if (OnTargetNum != null)
            {
                for (int i = 0; i < m_discusImage.Length; i++)
                {
                    // The handler is invoked again for each image, not once for all of them.
                    m_discusImage[i].sprite = m_discusSprite[OnTargetNum()];
                }
            }
        }
        private void OnDisable()
        {
            BraviRel_Main.GameManager.OnStartCount -= StartCountUiOn;

            // Restores the scale, which the start animation may have changed.
            transform.localScale = Vector3.one;
            m_animator.enabled = false;
        }
        private void StartCountUiOn(BraviRel_Main.GameUiManager.Signal num) // 카운트 다운
        {
            if (num.Equals(BraviRel_Main.GameUiManager.Signal.go))
            {
                m_animator.enabled = true;

            }
        }
    }
}
