/*
 * One card in the flag matching game. NationalFlagGameManager assigns it a flag index by slot
 * number and shows or hides it through the Animator's "action" bool. A click reports the card's
 * flag index through the static OnClick event. m_isButtonClick blocks repeat clicks on the same
 * card until ShowOut or Fail clears it, and m_isSuccess keeps a matched card shown when a later
 * Fail is broadcast.
 */
using BraviRel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BraviRel_Game
{
    public class NationalFlagGameButton : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Slot number. Only OnSetNationalFlag calls whose num equals it change this card.
        /// </summary>
        [SerializeField] private int m_num;
        [SerializeField] private Image m_image;
        [SerializeField] private Animator m_animator;

        private readonly string m_setBoolName = "action";
        private bool m_isButtonClick;
        private bool m_isSuccess;
        private int m_nationalFlagNum;

        public delegate void NationalFlagGameButtonEventHandler(int num);
        public static event NationalFlagGameButtonEventHandler OnClick;

        private void OnEnable()
        {
            NationalFlagGameManager.OnSetNationalFlag += SetNationalFlagGameButton;
            NationalFlagGameManager.OnSuccess += Success;
            NationalFlagGameManager.OnFail += Fail;
            NationalFlagGameManager.OnShowIn += ShowIn;
            NationalFlagGameManager.OnShowOut += ShowOut;

            m_isSuccess = false;
            m_isButtonClick = false;
        }

        private void OnDisable()
        {
            NationalFlagGameManager.OnSetNationalFlag -= SetNationalFlagGameButton;
            NationalFlagGameManager.OnSuccess -= Success;
            NationalFlagGameManager.OnFail -= Fail;
            NationalFlagGameManager.OnShowIn -= ShowIn;
            NationalFlagGameManager.OnShowOut -= ShowOut;
        }

        private void ShowIn()
        {
            m_animator.SetBool(m_setBoolName, true);
        }

        private void ShowOut()
        {
            m_isSuccess = false;
            m_isButtonClick = false;
            m_animator.SetBool(m_setBoolName, false);
        }

        private void Success()
        {
            // Success and Fail are broadcast to every card, so only cards that are currently
            // clicked react.
            if (!m_isButtonClick) { return; }
            m_isSuccess = true;
        }

        private void Fail()
        {
            if (!m_isButtonClick) { return; }
            // A card that is already matched ignores later failures and stays shown.
            if (m_isSuccess) { return; }
            m_isSuccess = false;
            m_isButtonClick = false;
            m_animator.SetBool(m_setBoolName, false);
        }

        private void SetNationalFlagGameButton(int num, int nationalFlagNum)
        {
            if (!m_num.Equals(num))
            {
                return;
            }

            m_image.enabled = false;

            m_nationalFlagNum = nationalFlagNum;

            m_image.sprite = NationalFlagGameManager.Instance.GetNationalFlagSprite(m_nationalFlagNum);
        }

        //마우스 클릭 했을 때
        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks are ignored while the manager holds its input lock, which it sets during the
            // preview and while a picked pair is being judged.
            if(NationalFlagGameManager.Instance.GetButtonTwoTouch) { return; }
            if (m_isButtonClick) { return; }
            SoundManager.Instance.SetNationalFlagGame(SoundManager.NationalFlagGame.Click);
            m_isButtonClick = true;
            // Sends the flag index rather than the slot number, so two cards count as a match when
            // they carry the same flag.
            OnClick?.Invoke(m_nationalFlagNum);
            m_animator.SetBool(m_setBoolName, true);
        }
    }
}
