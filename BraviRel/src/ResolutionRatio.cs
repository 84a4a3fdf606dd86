/*
 * Shrinks the camera viewport at start so the picture keeps a 9:16 portrait shape, centred with
 * bars on the spare sides.
 */
using UnityEngine;

public class ResolutionRatio : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        float baseSize = 0.5625f;//16:9
        float size = (float)Screen.width / Screen.height;
        float sizeRatio = size / baseSize;
        Camera cameropComponent = GetComponent<Camera>();
        // Example: 1080x2400 gives 0.45 / 0.5625 = 0.8, so height 0.8 from y 0.1; 1536x2048 gives
        // 1.333, so width 0.75 from x 0.125.
        if (sizeRatio < 1)
        {
            Rect newRect = cameropComponent.rect;
            newRect.width = 1;
            newRect.height = sizeRatio;
            newRect.x = 0;
            newRect.y = (1 - sizeRatio) / 2f;
            cameropComponent.rect = newRect;
        }
        else
        {
            float leftsizeRatio = 1 / sizeRatio;
            Rect newRect = cameropComponent.rect;
            newRect.width = leftsizeRatio;
            newRect.height = 1;
            newRect.x = (1 - leftsizeRatio) / 2f;
            newRect.y = 0;
            cameropComponent.rect = newRect;
        }
    }
}
