using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// The orbit camera on the stair preview.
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

        public bool IsCameraMovingRotate { get; set; }
        public bool RotateObject { get; set; }
        public bool ZoomObject { get; set; }
        public float DelayForNextInstantiate { get; set; }

        public void SetTarget(Transform newTransform)
        {
        }

        public void RecheckForCorectPosition()
        {
        }
    }
}
