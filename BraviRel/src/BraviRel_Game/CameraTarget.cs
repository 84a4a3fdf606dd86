using BraviRel_Main;
using UnityEngine;

namespace BraviRel_Game
{
    /// <summary>
    /// Shows the camera target object only while camera movement is switched on.
    /// </summary>
    public class CameraTarget : MonoBehaviour
    {
        [SerializeField] private GameObject m_targetObject;              //카메라가 이동 할 오브젝트

        private void OnEnable()
        {
            GameManager.OnCameraOn += CameraMoveOn;
            GameManager.OnCameraOff += CameraMoveOff;
        }

        private void OnDisable()
        {
            GameManager.OnCameraOn -= CameraMoveOn;
            GameManager.OnCameraOff -= CameraMoveOff;
        }

        /// <summary>
        /// 카메라 이동 설정 On 일 때 오브젝트 활성화
        /// </summary>
        private void CameraMoveOn()
        {
            // m_targetObject must be assigned in the Inspector; a missing reference throws on
            // every camera event.
            m_targetObject.SetActive(true);
        }

        /// <summary>
        /// 카메라 이동 설정 Off 일 때 오브젝트 비활성화
        /// </summary>
        private void CameraMoveOff()
        {
            m_targetObject.SetActive(false);
        }
    }
}
