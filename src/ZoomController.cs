/*
 * Enlarges and whitens the title text whose 2D collider enters this object's trigger, doubling the
 * font to 80, and on exit restores size 40 and the color saved on entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class ZoomController : MonoBehaviour
    {
        [SerializeField] float timeToLerp = 1f;
        [SerializeField] private int initialFondSize;
        const int initialSize = 40;
        [SerializeField] float currentTitleSize;

        /// <summary>
        /// One slot for the last title entered; overlapping titles share it.
        /// </summary>
        Color textColor;
        Text currentTitleText;
        private void OnTriggerEnter2D(Collider2D titleCollider)
        {
            Text titleText = titleCollider.gameObject.GetComponentInChildren<Text>();
            textColor = titleText.color;
            titleText.color = Color.white;
            titleText.fontSize = initialSize*2;
        }

        private void OnTriggerExit2D(Collider2D titleCollider)
        {
            Text titleText = titleCollider.gameObject.GetComponentInChildren<Text>();

            titleText.fontSize = initialSize;
            titleText.color = textColor;
        }
    }
}
