/*
 * Makes a button send one fixed command string, chosen by its ColorButton value, to the Thinkgear
 * command object. The Red button also clears saved data before sending.
 */
using ZenroRix;
using UnityEngine;
using UnityEngine.UI;
using static SendDataDemo;

public class SendDataButton : MonoBehaviour
{
    public ColorButton colorButton = new ColorButton();
    private readonly string m_redCommand = "AT+SD";
    private readonly string m_greenCommand = "AT+ED";
    private readonly string m_blueCommand = "AT+TD";
    private readonly string m_whiteCommand = "AT+ST";
    
    private void OnEnable()
    {
        // Turns off screen sleep globally, and OnDisable leaves this setting unchanged.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (GetComponent<Button>() != null)
        {
            string stringSet = string.Empty;

            // The command is picked once here and captured by the listener. The default
            // ColorButton value 0 matches no case, so stringSet keeps its initial value.
            switch (colorButton)
            {
                case ColorButton.Red:
                    stringSet = m_redCommand;
                    break;
                case ColorButton.Green:
                    stringSet = m_greenCommand;
                    break;
                case ColorButton.Blue:
                    stringSet = m_blueCommand;
                    break;
                case ColorButton.White:
                    stringSet = m_whiteCommand;
                    break;
            }

            GetComponent<Button>().onClick.AddListener(() =>
            {
                if (colorButton == ColorButton.Red)
                {
                    // 처음 빨강버튼 누르고, 앱을 껐다가 다시 켜면 쉐어드에 저장된 값이 남아있으므로 초기화시키기 위해 Red버튼 누를시에 Clear
                    ZenroRixManager.Instance.GetThinkgearManager.GetCommand.DeleteSavadata();
                }

                ZenroRixManager.Instance.GetThinkgearManager.GetCommand.SendData(stringSet);
            });
        }
    }
    
    private void OnDisable()
    {
        if (GetComponent<Button>() != null)
        {
            // Clears the runtime listeners so that re-enabling does not add a second one.
            GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }
}
