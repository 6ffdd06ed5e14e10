using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// The room view, the ninth view.
    /// </summary>
    public class ERViewController : MonoBehaviour
    {
        public void ShowERView()
        {
        }

        public void HideERView()
        {
        }
    }
}
