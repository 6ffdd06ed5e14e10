/*
 * Classifies a mouse press and release as a left swipe, a right swipe or a plain click, and
 * publishes the result in the static SwipeDirection. The empty Update does not call DetectSwipe,
 * so it has to be invoked every frame for the button-down position to be captured and then
 * compared with the release position.
 */
using UnityEngine;

namespace Dalnolor
{
    public class GameManagerController : MonoBehaviour
    {

        private static GameManagerController gameManagerController;
        private float MinSwipeLength = 5f;
        private Vector2 _currentSwipe;
        private Vector2 _firstClickMousePosition;

        // Second mouse position uppon releasing the button or moving away from the swipe area.
        private Vector2 _secondClickPosition;
        /// <summary>
        /// Reset to None on every DetectSwipe call, so it holds Left or Right only during the call
        /// that sees the release.
        /// </summary>
        public static Swipe SwipeDirection;

        public enum Swipe
        {
            None,
            Left,
            Right
        }

        public static GameManagerController Instance
        {
            get
            {
                if (gameManagerController == null)
                {
                    gameManagerController = FindObjectOfType<GameManagerController>();
                }
                return gameManagerController;
            }
        }
        private void Update()
        {
        }

        public void DetectSwipe()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _firstClickMousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            SwipeDirection = Swipe.None;

            if (Input.GetMouseButtonUp(0))
            {
                _secondClickPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                _currentSwipe = new Vector3(_secondClickPosition.x - _firstClickMousePosition.x, _secondClickPosition.y - _firstClickMousePosition.y);

                // A drag shorter than 5 pixels counts as a click.
                if (_currentSwipe.magnitude < MinSwipeLength)
                {
                    // It's a click
                    SwipeDirection = Swipe.None;
                    return;
                }
                _currentSwipe.Normalize();

                // After normalizing, a y below 0.5 in size keeps only drags within 30 degrees of
                // horizontal. For example, a press at (100,200) and release at (40,210) give a
                // delta of (-60,10), length about 60.8, normalized to about (-0.99,0.16), so the
                // result is Left; a steeper drag leaves None.
                if (_currentSwipe.x < 0 && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
                {
                    // Left Swipe
                    SwipeDirection = Swipe.Left;
                }
                else if (_currentSwipe.x > 0 && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
                {
                    // SwipeRight
                    SwipeDirection = Swipe.Right;
                }
            }
        }
    }
}
