using UnityEngine;

/// <summary>
///  게임오브젝트 살아있게 만드는 곳
/// </summary>
public class DontDestroyOnLoadManager : MonoBehaviour
{
    /// <summary>
    /// DontDestroyOnLoad only takes effect on a root GameObject, so keep this object at scene root.
    /// </summary>
    private void Awake()
    {
        // 게임 오브젝트 파괴x
        DontDestroyOnLoad(this.gameObject);
    }
}
