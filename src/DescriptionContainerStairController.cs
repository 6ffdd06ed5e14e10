using System.Collections.Generic;
using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// The description and info panel of the chosen stair.
    /// </summary>
    public class DescriptionContainerStairController : MonoBehaviour
    {
        private static DescriptionContainerStairController descriptionContainer;

        public static DescriptionContainerStairController Instance
        {
            get
            {
                if (descriptionContainer == null)
                {
                    descriptionContainer = FindObjectOfType<DescriptionContainerStairController>();
                }
                return descriptionContainer;
            }
        }

        public List<string> keysForDetails = new List<string>();
        public Dictionary<string, string> keysForDetailsAtributes = new Dictionary<string, string>();

        public void ShowDescriptioinAndLoadContent()
        {
        }

        public void ShowDescription()
        {
        }

        public void DestroyAllGameObjPanels()
        {
        }
    }
}
