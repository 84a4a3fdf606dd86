/*
 * Writes the user name from DataManagementManager into a Text and turns two transforms in response
 * to game events. While camera movement is on, the canvas is flipped to -180° Y and the name
 * object faces the main camera every frame. A game end from any of the three game managers turns
 * the name to -180° Y. Main UI activation or camera-off restores the fixed m_canvasVet angles.
 */
using BraviRel_Main;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel_Game
{
    public class Nameplate : MonoBehaviour
    {
        [SerializeField] private Transform m_nameObj;        //이름 값
        [SerializeField] private RectTransform m_canvasObj;  //캔버스 값
        private readonly Vector3 m_on = new Vector3(0, -180f, 0); //캔버스 오브젝트 값
        private readonly Vector3 m_off = Vector3.zero;
        /// <summary>
        /// Euler angles (40, -90, 0) given back to the name object when the podium ends or camera
        /// movement turns off.
        /// </summary>
        private readonly Vector3 m_canvasVet = new Vector3(40, -90, 0);
        private bool m_isCamera;
        private Text m_text;

        private void OnEnable()
        {
            GameManager.OnCameraOn += CameraMoveOn;
            GameManager.OnCameraOff += CameraMoveOff;
            RunningGameManager.OnGameEnd += SetPodium;
            SwimmingGameManager.OnGameEnd += SetPodium;
            RowingGameManager.OnGameEnd += SetPodium;
            GameManager.OnMainUiActive += EndPodium;

            // Without a Text component the subscriptions above stay active, but the name is not
            // written and m_isCamera is not reset.
            if (GetComponent<Text>() == null)
            {
                return;
            }

            if (m_text == null)
            {
                m_text = GetComponent<Text>();
            }

            if (m_text == null)
            {
                return;
            }

            m_isCamera = false;
            m_text.text = BraviRel.DataManagementManager.Instance.GetUserName;
        }

        private void OnDisable()
        {
            GameManager.OnCameraOn -= CameraMoveOn;
            GameManager.OnCameraOff -= CameraMoveOff;
            RunningGameManager.OnGameEnd -= SetPodium;
            GameManager.OnMainUiActive -= EndPodium;
            SwimmingGameManager.OnGameEnd -= SetPodium;
            RowingGameManager.OnGameEnd -= SetPodium;
        }

        private void SetPodium()
        {
            m_nameObj.localEulerAngles = new Vector3(0, -180, 0);
        }

        private void EndPodium(bool active)
        {
            m_nameObj.localEulerAngles = m_canvasVet;
        }

        private void CameraMoveOn()
        {
            m_canvasObj.localEulerAngles = m_on;
            m_isCamera = true;
        }

        private void CameraMoveOff()
        {
            m_canvasObj.localEulerAngles = m_off;
            m_nameObj.localEulerAngles = m_canvasVet;
            m_isCamera = false;
        }

        private void Update()
        {
            if (!m_isCamera)
            {
                return;
            }

            // The vector runs from the name to the camera, so LookRotation points the object's
            // forward axis at the camera.
            var direction = Camera.main.transform.position - m_nameObj.position;
            direction.Normalize();
            m_nameObj.rotation = Quaternion.LookRotation(direction);
        }
    }
}
