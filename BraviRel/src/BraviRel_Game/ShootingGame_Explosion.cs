/*
 * Counts frame time from each enable and deactivates its own object once more than one second has
 * passed. Re-enabling the object restarts the count.
 */
using UnityEngine;

namespace BraviRel_Game
{
    public class ShootingGame_Explosion : MonoBehaviour
    {
        private float m_timeCount;
        private readonly float m_timeCheck = 1.0f;
        private void OnEnable()
        {
            m_timeCount = 0;
        }
        private void Update()
        {
            m_timeCount += Time.deltaTime;
            if(m_timeCount > m_timeCheck)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
