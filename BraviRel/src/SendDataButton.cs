using ZenroRix;
using UnityEngine;
using UnityEngine.UI;
using static SendDataDemo;

/// <summary>
/// Sends one fixed command string to the headset, chosen by colorButton.
/// </summary>
public class SendDataButton : MonoBehaviour
{
    public ColorButton colorButton = new ColorButton();
    private readonly string string01 = "AT+SD";
    private readonly string string02 = "AT+ED";
    private readonly string string03 = "AT+TD";
    private readonly string string04 = "AT+ST";
    
    private void OnEnable()
    {
        // Keeps the screen awake while this button is enabled; nothing here restores the setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (GetComponent<Button>() != null)
        {
            string stringSet = string.Empty;

            // The command is chosen once at enable time; later changes to colorButton do not
            // change the string sent.
            switch ((int)colorButton)
            {
                case (int)ColorButton.Red:
                    stringSet = string01;
                    break;
                case (int)ColorButton.Green:
                    stringSet = string02;
                    break;
                case (int)ColorButton.Blue:
                    stringSet = string03;
                    break;
                case (int)ColorButton.White:
                    stringSet = string04;
                    break;
            }

            GetComponent<Button>().onClick.AddListener(() =>
            {
                // Red clears the saved data before sending its command.
                if ((int)colorButton == (int)ColorButton.Red)
                {
                    // 처음 빨강버튼 누르고, 앱을 껐다가 다시 켜면 쉐어드에 저장된 값이 남아있으므로 초기화시키기 위해 Red버튼 누를시에 Clear
                    ZenroRixManager.Instance.GetThinkgearManager.GetCommand.DeleteSavadata();
                }

                ZenroRixManager.Instance.GetThinkgearManager.GetCommand.SendData(stringSet.ToString());
            });
        }
    }
    
    private void OnDisable()
    {
        if (GetComponent<Button>() != null)
        {
            // Removes every listener on the button, including ones added elsewhere.
            GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }
}
