using Dalnolor;
using UnityEngine;
using UnityEngine.UI;

namespace DalnolorEvent
{
    /// <summary>
    /// The component on each price row: a change of the row's quantity updates the price view's
    /// total.
    /// </summary>
    public class ContentPriceController : MonoBehaviour
    {
        public int PriceOfComponent { get; set; }

        private void Start()
        {
            this.GetComponentInChildren<InputField>().onEndEdit.AddListener(quantity =>
            {
                GUIManagerViewController.PriceViewController.UpdateTotalPrice();
            });
        }
    }
}
