/*
 * Connects a UI Button on the same object to the menu action picked by m_buttonType. On enable it
 * finds the Button, builds a MainMenu for that type once, and adds a click listener that forwards
 * to ClickButton. On disable it removes the script-added listeners.
 */
using BraviRel;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Main
{
    // 마인드 올림픽 버튼 및 ui 컨트롤
    public class BraviRelButton_Main : MonoBehaviour
    {
        public BraviRelButtonManager_Main.ButtonType_Main m_buttonType;

        private MenuInterface m_menuInterface;

        private Button m_nowButton;

        #region Function

        private void OnEnable()
        {
            if (m_nowButton == null)
            {
                // Without a Button the method logs and returns before the interface is built or
                // any listener is added.
                if (gameObject.GetComponent<Button>() == null)
                {
                    Debug.LogError(transform.name + " : BraviRelButton_Main::OnEnable - Button is null");
                    return;
                }

                m_nowButton = gameObject.GetComponent<Button>();
            }

            if (m_menuInterface == null)
            {
                SetButtonInterface();
            }

            m_nowButton.onClick.AddListener(() => 
            { 
                m_menuInterface.ClickButton(); 
                return; 
            });
        }

        private void OnDisable()
        {
            if (m_nowButton != null)
            {
                // Each OnEnable adds a new lambda, so clearing here keeps repeated enable cycles
                // from stacking duplicate clicks.
                m_nowButton.onClick.RemoveAllListeners();
            }
        }
        void SetButtonInterface()
        {
            // Built only once, so a later change to m_buttonType has no effect on this component.
            m_menuInterface = new MainMenu(m_buttonType); 
        }
        #endregion
    }
}
