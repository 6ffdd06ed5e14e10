using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// The customise panel of the details view and its option panels.
    /// </summary>
    public class CustomizeStairController : MonoBehaviour
    {
        private static CustomizeStairController customizeStairController;

        public static CustomizeStairController Instance
        {
            get
            {
                if (customizeStairController == null)
                {
                    customizeStairController = FindObjectOfType<CustomizeStairController>();
                }
                return customizeStairController;
            }
        }

        public StepsCustomizeController stepsCustomize;
        public RailingCustomizeController railingCustomize;
        public GuardPalierCustomizeController guardPalierCustomize;
        public LightCustomizeController lightCustomize;
        public Guard100CustomizeController guard100Customize;
        public Guard120CustomizeController guard120Customize;
        public Guard200CustomizeController guard200Customize;
        public Guard320CustomizeController guard320Customize;
        public GameObject supportCustomize;

        public void ShowCustomize()
        {
        }

        public void ShowCustomizeSetActive()
        {
        }

        public void CloseCustomizeView()
        {
        }

        public void ResetCustomizeView()
        {
        }

        public string SetUpNoneText()
        {
            return "none";
        }

        public bool RailingHasSupport(string articleCode)
        {
            return false;
        }

        public void RailingAndSupport(bool hasSupport)
        {
        }

        public bool HasStairTransparent(string model)
        {
            return false;
        }

        public void HackAlaska(bool isOn)
        {
        }
    }
}
