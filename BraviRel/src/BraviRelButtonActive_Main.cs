using UnityEngine;
using UnityEngine.UI;
using BraviRel;

/// <summary>
/// 마인드 올림픽 선택 텍스트 애로우 액티브 
/// </summary>
public class BraviRelButtonActive_Main : MonoBehaviour
{

    /// <summary>
    /// Empty on purpose: this component has no behaviour yet.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {

    }
}
