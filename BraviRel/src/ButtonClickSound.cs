/*
 * Adds a click sound to the Button on the same GameObject at each enable, chosen by m_soundType,
 * and removes it at disable. Without a Button the component does nothing.
 */
using BraviRel;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonClickSound : MonoBehaviour
{
    public enum SoundType
    {
        Click,
        BackClick,
        Toggle,
    }
    public SoundType m_soundType;
    private Button m_button;

    private void OnEnable()
    {
        if (m_button == null && GetComponent<Button>() != null)
        {
            m_button = GetComponent<Button>();
        }
        if (m_button == null)
        {
            return;
        }
        // Exactly one listener is added per enable, and OnDisable clears it, so repeated enable
        // cycles do not stack sounds.
        if (m_soundType.Equals(SoundType.Click))
        {
            m_button.onClick.AddListener(() =>
            {
                SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Click);
            });
        }
        else if (m_soundType.Equals(SoundType.BackClick))
        {
            m_button.onClick.AddListener(() =>
            {
                SoundManager.Instance.ButtonClick(SoundManager.Buttontype.BackClick);
            });
        }
        else if (m_soundType.Equals(SoundType.Toggle))
        {
            m_button.onClick.AddListener(() =>
            {
                SoundManager.Instance.ButtonClick(SoundManager.Buttontype.Toggle);
            });
        }
        else
        {
            return;
        }
    }

    private void OnDisable()
    {
        if (m_button == null)
        {
            return;
        }

        // This removes every listener added in code on this Button, including any added by other
        // scripts; listeners assigned in the Inspector stay.
        m_button.onClick.RemoveAllListeners();
    }
}
