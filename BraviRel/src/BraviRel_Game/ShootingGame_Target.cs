/*
 * Flies a target along an arc from where it sits to the local position of an assigned target
 * object, spinning its first child image as it goes. OnEnable fixes both ends of the arc and the
 * spin direction. Update then advances the target each frame unless the game manager reports a
 * stop. A tap deactivates the target and raises OnTargetTouch. Reaching the end deactivates it and
 * raises OnTargetMiss.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BraviRel_Game
{
	public class ShootingGame_Target : MonoBehaviour, IPointerDownHandler
	{
        /// <summary>
        /// Both static events are shared by every target instance and pass the target's GameObject
        /// name and its local position at the moment it leaves play.
        /// </summary>
        public delegate void ShootingTargetEventHandler(string name, Vector3 pos);
        public static event ShootingTargetEventHandler OnTargetTouch;
        public static event ShootingTargetEventHandler OnTargetMiss;

        // Start Pos.
        private Vector3 targetPos;
        /// <summary>
        /// Its local position becomes the end of the flight; it has to be assigned through
        /// SetTargetObject before the target is enabled, because OnEnable reads it.
        /// </summary>
        private GameObject m_targetObject;
        private Vector3 startPos;

        // Time Count.
        private float m_timeCount;
        /// <summary>
        /// Position from the previous frame; a position unchanged between two frames is taken as
        /// arrival.
        /// </summary>
        private float m_X;
        private float m_Y;

        // Speed.
        private float m_speed = 750.0f;
        private readonly float m_arcHeight = 200.0f;    // 아치 높이

        private Vector3 newVector = Vector3.zero;

        // Image Rotation
        private Transform m_imageTransform;
        private float m_imageSpeed = 500.0f;

        public float SetSpeed
        {
            set
            {
                this.m_speed = value;
            }
        }

        public GameObject SetTargetObject
        {
            set
            {
                this.m_targetObject = value;
            }
        }

        private void OnEnable()
        {
            // 초기화.
            m_X = 0.0f;
            m_Y = 0.0f;
            m_timeCount = 0.0f;

            // Image Rotation
            if (m_imageTransform == null)
            {
                // The first child is taken as the spinning image and cached for later enables.
                m_imageTransform = this.transform.GetChild(0).transform;
            }

            m_imageTransform.gameObject.SetActive(true);

            // Image Rotation Left or Right
            if (m_targetObject.transform.localPosition.x > 0.0f)
            {
                // A target object with x above zero gives a positive spin rate; zero or below
                // spins the other way.
                m_imageSpeed = 500.0f;
            }
            else
            {
                m_imageSpeed = -500.0f;
            }

            // 시작, 끝 좌표 초기 셋팅.
            this.targetPos = m_targetObject.transform.localPosition;
            // Both ends are captured once per enable, so the arc stays fixed even if the target
            // object moves during the flight.
            this.startPos  = this.transform.localPosition;
        }

        private void OnDisable()
        {
            // 초기화.
            m_X = 0.0f;
            m_Y = 0.0f;

            this.gameObject.SetActive(false);
        }

        private void Update()
        {
            // Neither the flight nor the spin advances while the game manager reports a stop or a
            // button stop.
            if(BraviRel_Main.GameManager.Instance.GetGameStop)
            {
                return;
            }

            if(BraviRel_Main.GameManager.Instance.GetButtonStop)
            {
                return;
            }

            m_imageTransform.Rotate(Vector3.forward * m_imageSpeed * Time.deltaTime);

            // 시작, 목표 X 좌표
            var startPosX = this.startPos.x;
            // X advances at m_speed units per second toward the target and stops exactly on it; Y
            // is derived from how far X has come, so the whole path is traced along X.
            var targetPosX = this.targetPos.x;

            // X 전체 거리
            var all_distanceX = (targetPosX - startPosX);

            // 이동 X
            var moveX = Mathf.MoveTowards(this.transform.localPosition.x, targetPosX, m_speed * Time.deltaTime);

            // Y = Normal Y + Arc
            var normalY = Mathf.Lerp(startPos.y, targetPos.y, (moveX - startPosX) / all_distanceX);
            // Parabola that is zero at both ends and equals m_arcHeight halfway: with start x 0,
            // target x 400 and moveX 200, the product is 200 * -200 = -40000 and the divisor is
            // -0.25 * 160000 = -40000, so arc = 200.
            var arc = m_arcHeight * (moveX - startPosX) * (moveX - targetPosX) / (-0.25f * all_distanceX * all_distanceX);

            // new Vector update
            this.newVector.x = moveX;
            this.newVector.y = normalY + arc;
            this.newVector.z = this.transform.localPosition.z;
            this.transform.localPosition = this.newVector;

            // Time Out
            if (m_X == this.newVector.x && m_Y == this.newVector.y)
            {
                // Once MoveTowards has reached targetPosX, X and Y repeat the previous frame's
                // values, which ends the flight as a miss.
                Arrived();
            }
            else
            {
                m_X = this.newVector.x;
                m_Y = this.newVector.y;
            }
        }

        /// <summary>
        /// 도착.
        /// </summary>
        private void Arrived()
        {
            // The object is deactivated before listeners run, so it has already left play when
            // they receive the event.
            this.gameObject.SetActive(false);

            if (OnTargetMiss != null)
            {
                OnTargetMiss(this.name, this.transform.localPosition);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            this.gameObject.SetActive(false);

            if (OnTargetTouch != null)
            {
                // A tap before arrival raises OnTargetTouch instead; the object is then inactive,
                // so Update stops and no miss is raised for it.
                OnTargetTouch(this.name, this.transform.localPosition);
            }
        }
    }
}
