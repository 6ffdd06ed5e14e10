using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// The orbit camera on the stair preview. A one-finger drag turns the camera round its target
    /// and turns rotateGameObject, the up and down keys zoom, each while its flag is on. Zero look
    /// and tilt angles are the start view.
    /// </summary>
    public class FreeLookCam : MonoBehaviour
    {
        private static FreeLookCam freeLookCam;

        public static FreeLookCam Instance
        {
            get
            {
                if (freeLookCam == null)
                {
                    freeLookCam = FindObjectOfType<FreeLookCam>();
                }
                return freeLookCam;
            }
        }

        public GameObject rotateGameObject;

        public float m_LookAngle;
        public float m_TiltAngle;

        public float m_TurnSpeed = 0.2f;
        public float m_TiltMax = 75f;
        public float m_TiltMin = 45f;
        public float m_Distance = 6f;
        public float m_ZoomSpeed = 0.5f;
        public float m_MinDistance = 2f;
        public float m_MaxDistance = 12f;

        private Transform m_Target;

        public bool IsCameraMovingRotate { get; set; }
        public bool RotateObject { get; set; }
        public bool ZoomObject { get; set; }

        /// <summary>
        /// Seconds since it was last set to 0.
        /// </summary>
        public float DelayForNextInstantiate { get; set; }

        public void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
            RecheckForCorectPosition();
        }

        /// <summary>
        /// Puts the camera at its distance from the target, turned by the look and tilt angles,
        /// looking at the target.
        /// </summary>
        public void RecheckForCorectPosition()
        {
            if (m_Target == null)
            {
                return;
            }

            Quaternion orbit = Quaternion.Euler(m_TiltAngle, m_LookAngle, 0f);
            transform.position = m_Target.position + orbit * new Vector3(0f, 0f, -m_Distance);
            transform.LookAt(m_Target);
        }

        private void Update()
        {
            DelayForNextInstantiate += Time.deltaTime;

            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 drag = Input.GetTouch(0).deltaPosition;

                if (IsCameraMovingRotate)
                {
                    m_LookAngle += drag.x * m_TurnSpeed;
                    m_TiltAngle = Mathf.Clamp(m_TiltAngle - drag.y * m_TurnSpeed, -m_TiltMin, m_TiltMax);
                }

                if (RotateObject && rotateGameObject != null)
                {
                    rotateGameObject.transform.Rotate(new Vector3(0f, -drag.x * m_TurnSpeed, 0f));
                }
            }

            if (ZoomObject)
            {
                m_Distance = Mathf.Clamp(m_Distance - Input.GetAxisRaw("Vertical") * m_ZoomSpeed, m_MinDistance, m_MaxDistance);
            }

            RecheckForCorectPosition();
        }
    }
}
