using UnityEngine;

/// <summary>
/// While this object is active the main GameManager's buttons are held stopped each frame, and they
/// are released when it is disabled.
/// </summary>
public class GameOff : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        BraviRel_Main.GameManager.Instance.SetButtonStop = true;
    }

    private void OnDisable()
    {
        BraviRel_Main.GameManager.Instance.SetButtonStop = false;
    }
}
