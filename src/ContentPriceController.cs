using UnityEngine;

namespace DalnolorEvent
{
    /// <summary>
    /// The component on each price row.
    /// </summary>
    public class ContentPriceController : MonoBehaviour
    {
        public int PriceOfComponent { get; set; }
    }
}
