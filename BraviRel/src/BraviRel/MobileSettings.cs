/*
 * On Awake, applies mobile settings: single touch, no screen sleep, a 30 fps target and the main
 * background music.
 */
using UnityEngine;
using ZenroRix;
namespace BraviRel
{
    public class MobileSettings : MonoBehaviour
    {

        // Use this for initialization
        void Awake()
        {
            // Only the Instance access matters here; the string is thrown away.
            ZenroRixManager.Instance.ToString();
            Input.multiTouchEnabled = false;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 30;
            SoundManager.Instance.SoundBackgroundChange(SoundManager.BackgroundType.Main);
        }
    }
}
