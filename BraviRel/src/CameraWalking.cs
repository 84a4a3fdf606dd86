/*
 * Moves the camera every frame by priority. If any OnGetTransform handler is subscribed, it eases
 * toward that transform. Otherwise it snaps to the podium after any of the three games ends, holds
 * a fixed base pose when no game is playing, or during play follows the player's x at the base
 * height and depth. Game start, game end and main-UI activation switch these modes through
 * m_isPodium and m_isGamePlay.
 */
using BraviRel_Game;
using BraviRel_Main;
using UnityEngine;

public class CameraWalking : MonoBehaviour
{
    /// <summary>
    /// Handlers return a transform to follow. Invoking a multicast delegate yields only the last
    /// subscriber's return value.
    /// </summary>
    public delegate Transform CameraWalkingEventHandler();
    public static event CameraWalkingEventHandler OnGetTransform;
    public static event CameraWalkingEventHandler OnGetPlayerTransform;

    private Transform m_target;
    [SerializeField] private Transform m_podium; //시상대 위치
    private float m_speed = 1.5f;
    private bool m_isPodium;
    private bool m_isGamePlay;
    private readonly Vector3 m_baseVector = new Vector3(0, 5.5f, -6.5f);
    private readonly Vector3 m_baseAngles = new Vector3(40, 0, 0);

    private void OnEnable()
    {
        RunningGameManager.OnGameEnd += SetPodium;
        SwimmingGameManager.OnGameEnd += SetPodium;
        RowingGameManager.OnGameEnd += SetPodium;
        GameManager.OnMainUiActive += EndPodium;
        GameManager.OnGameStart += GameStart;
    }

    private void OnDisable()
    {
        RunningGameManager.OnGameEnd -= SetPodium;
        SwimmingGameManager.OnGameEnd -= SetPodium;
        RowingGameManager.OnGameEnd -= SetPodium;
        GameManager.OnMainUiActive -= EndPodium;
        GameManager.OnGameStart -= GameStart;
    }

    private void GameStart()
    {
        m_isGamePlay = true;
    }

    private void SetPodium()
    {
        m_isPodium = true;
        m_isGamePlay = false;
    }

    private void EndPodium(bool active)
    {
        m_isPodium = false;
        m_isGamePlay = false;
    }

    private void Update()
    {
        if (OnGetTransform != null)
        {
            // The target is fetched once and cached. Once the event has no subscribers, the else
            // branch sets it back to null.
            if (m_target == null)
            {
                m_target = OnGetTransform();
            }
        }
        else
        {
            if (m_isPodium)
            {
                m_target = null;
                transform.position = m_podium.position;
                transform.eulerAngles = m_podium.eulerAngles;
            }
            else
            {
                m_target = null;

                if (!m_isGamePlay)
                {
                    transform.localPosition = m_baseVector;
                    transform.localEulerAngles = m_baseAngles;
                }
                else
                {
                    if (OnGetPlayerTransform != null)
                    {
                        // Only x follows the player; y and z are pinned to 5.5 and -6.5 from
                        // m_baseVector. The factor deltaTime×0.5 closes about 0.8% of the gap per
                        // frame at 60 fps.
                        Vector3 player = OnGetPlayerTransform().position;
                        transform.localEulerAngles = m_baseAngles;
                        player.y = m_baseVector.y;
                        player.z = m_baseVector.z;

                        transform.position = Vector3.Lerp(transform.position, player, Time.deltaTime * 0.5f);
                    }
                }
            }
        }

        if (m_target == null)
        {
            return;
        }

        // Both position and rotation ease with factor deltaTime×1.5, closing about 2.5% of the
        // remaining gap per frame at 60 fps.
        transform.position = Vector3.Lerp(transform.position, m_target.position, Time.deltaTime * m_speed);
        transform.rotation = Quaternion.Lerp(transform.rotation, m_target.rotation, Time.deltaTime * m_speed);
    }
}
