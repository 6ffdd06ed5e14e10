/*
 * Eases a horizontal panel of children toward the child at the static indexImagePosition on each
 * frame, unless a drag is in progress. A touch drag that ends in a mostly horizontal swipe steps
 * that index by one, clamped to the child range: a swipe to the left advances and a swipe to the
 * right goes back. Because the index is static, every GridSnap shares the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class GridSnap : MonoBehaviour
    {
        #region Main variables
        private Vector2 firstPressPosition;
        private Vector2 secondPressPosition;
        private Vector2 currentSwipe;
        GridLayoutGroup grid;
        RectTransform panel;
        ScrollRect scrollRect;
        float[] distance;
        bool dragging;
        public static int indexImagePosition = 0;

        float t;
        const float speed = 1.0f;
        #endregion 
  
        private void Start()
        {
            grid = GetComponent<GridLayoutGroup>();
            panel = GetComponent<RectTransform>();
            scrollRect = GetComponentInParent<ScrollRect>();
        }

        private void Update()
        {
             
            if (transform.childCount < 1)
            {
                 return;
            }

            t = Time.deltaTime * 15.0f;
            if (t > 1.0f)
                t = 1.0f;
            distance = new float[transform.childCount];

            // The child count check keeps GetChild in range if children were removed after the
            // index was set.
            if (!dragging && transform.childCount > indexImagePosition)
            {
                // When the MODERN family has more than one stair, the target is shifted by 350
                // units; with exactly one stair, the child's own x is used.
                int delta = 350;
                List<Stair> tempStairList = FilterHandler.Instance.LoadStairFromFamily(Enums.FamilyType.MODERN);
                if (tempStairList.Count == 1)
                {
                    LerpToContent(Mathf.Abs((int)transform.GetChild(indexImagePosition).localPosition.x));
                }
                else
                {
                    LerpToContent(Mathf.Abs((int)transform.GetChild(indexImagePosition).localPosition.x) - delta);
                }
            }
        }

        private void LerpToContent(int position)
        {
            // Moves a fraction deltaTime*10 of the remaining gap each frame. At 60 fps that is
            // about 0.17, so going from 0 toward 600 the panel reaches about 100 after the first
            // frame and then closes in without overshooting while the fraction stays under 1.
            float x = Mathf.Lerp(panel.localPosition.x, position, Time.deltaTime * 10.0f);
            panel.localPosition = new Vector2(x, panel.localPosition.y);
        }


        public void StartDrag()
        {
            dragging = true;
            // Reads the first touch, so this needs an active touch; with mouse input alone,
            // Input.touches is empty.
            firstPressPosition = new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
        }

        public void StopDrag()
        {
            dragging = false;
            secondPressPosition = new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
            currentSwipe = new Vector2(secondPressPosition.x - firstPressPosition.x, secondPressPosition.y - firstPressPosition.y);
            currentSwipe.Normalize();
            // Uses the same 30-degree horizontal band as the swipe test in GameManagerController;
            // a leftward swipe shows the next child.
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5)
            {
                MoveToRight();
            }
            if (currentSwipe.x > 0 && currentSwipe.y > -0.5 && currentSwipe.y < 0.5f)
            {
                MoveToLeft();
            }
        }

        public void MoveToRight()
        {
            if (indexImagePosition < transform.childCount - 1)
            {
                indexImagePosition++;
            }
        }

        public void MoveToLeft()
        {
            if (indexImagePosition > 0)
            {
                indexImagePosition--;
            }
        }
    }
}
