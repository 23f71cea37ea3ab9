/*
 * Pans an orthographic camera by drag, with a decaying velocity that lets the view glide after
 * release, clamped to a box around initialCameraPosition. Each frame, Update turns the drag offset
 * into xVel and yVel. checkBoundsAndTranslate then damps them and moves the transform, zeroing any
 * axis that would leave the box. Panning halts while canGridMove is false: the disable calls clear
 * it at once, and the enable calls restore it after a delay. UpdateBounds widens or narrows the
 * box as the zoom crosses fixed sizes.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class FriendFarmEyeMovement : MonoBehaviour
    {
        /// <summary>
        /// Pan margins in world units from initialCameraPosition; UpdateBounds adds and removes
        /// fixed steps as the zoom changes.
        /// </summary>
        public float panDistanceXLeft = 5.4f;
        public float panDistanceXRight = 5.4f;
        public float panDistanceYTop = 6.0f;
        public float panDistanceYBottom = 1.3f;
        public Vector3 CameraPosition;
        /// <summary>
        /// Number of open blockers; panning resumes only after every DisableTouchesCount call is
        /// matched by an EnableTouchesCount call.
        /// </summary>
        int windowsCountForDisableTouch = 0;
        Vector3 initialCameraPosition;
        Vector2 dragStartPos;
        Vector2 dragEndPos;
        float xVel;
        float yVel;
        float leastBound;
        bool mouseDown = false;
        private Camera _sceneCamera;
        Vector3 temp = Vector2.zero;
        /// <summary>
        /// Per-call damping; a lone velocity of 0.1 glides for 42 calls before dropping to about
        /// 0.0047, under the 0.005 threshold.
        /// </summary>
        float fact = 0.93f;
        bool canGridMove = true;
        bool isAlreadyZoomActionDone1 = false;
        bool isAlreadyZoomActionDone2 = false;

        Camera sceneCamera
        {
            get
            {
                if(_sceneCamera == null)
                {
                    _sceneCamera = GetComponent<Camera>();
                }
                return _sceneCamera;
            }
        }

        public bool CanGridMove()
        {
            return canGridMove;
        }

        void Update()
        {
            // Multi-touch is left to pinch zooming, so no drag is read with two or more fingers
            // down.
            if(!canGridMove || Input.touchCount > 1)
            {
                return;
            }
            if(Input.GetMouseButtonDown(0))
            {
                mouseDown = true;
                dragEndPos = new Vector3(
                    Input.mousePosition.x,
                    Input.mousePosition.y,
                    0);
                dragEndPos = sceneCamera.ScreenToWorldPoint(dragEndPos);
                dragStartPos = dragEndPos;
            }
            if(Input.GetMouseButtonUp(0))
                mouseDown = false;
            if(mouseDown)
            {
                dragEndPos = new Vector3(
                    Input.mousePosition.x,
                    Input.mousePosition.y,
                    0);
                dragEndPos = sceneCamera.ScreenToWorldPoint(dragEndPos);
                
                // The offset is measured from the press point, not the previous frame, and Lerp to
                // zero at 0.3 keeps 70 percent of it. Example: a 1.0 unit drag gives dx 0.7 and
                // xVel -0.7, moving the camera against the finger.
                var dx = Mathf.Lerp((float)(dragEndPos.x - dragStartPos.x), (float)0, (float)0.3f);
                var dy = Mathf.Lerp((float)(dragEndPos.y - dragStartPos.y), (float)0, (float)0.3f);
                
                // Offsets up to 0.05 units count as a still press and stop motion, so a tap does
                // not nudge the camera.
                if((dragStartPos - dragEndPos).magnitude > 0.05f)
                {
                    xVel = -dx;
                    yVel = -dy;
                }
                else
                {
                    xVel = 0;
                    yVel = 0;
                }
            }

            leastBound = 0.005f;

            if(Mathf.Abs(xVel) > leastBound ||
                Mathf.Abs(yVel) > leastBound)
            {
                checkBoundsAndTranslate();
            }
        }

        void OnApplicationPause()
        {

        }

        void OnApplicationResume()
        {

        }

        void checkBoundsAndTranslate()
        {
            if(!canGridMove)
                return;
            
            // Damping comes before moving, so each call shrinks velocity by 7 percent; while
            // dragging, Update recomputes it each frame anyway.
            xVel *= fact;
            yVel *= fact;
            temp.x = xVel;
            temp.y = yVel;
            Vector3 vel = temp;
            Vector3 newPos = new Vector3(0, 0, 0);
            newPos.x = transform.position.x + vel.x;
            newPos.y = transform.position.y + vel.y;

            // bottomBound is the upper y limit and topBound the lower one. Example: with a start
            // at the origin and default margins, x may range from -5.4 to 5.4 and y from -6.0 to
            // 1.3.
            float rightBound = initialCameraPosition.x + panDistanceXRight;
            float leftBound = initialCameraPosition.x - panDistanceXLeft;
            float bottomBound = initialCameraPosition.y + panDistanceYBottom;
            float topBound = initialCameraPosition.y - panDistanceYTop;

            float bottomOffsetCoef = (initialCameraPosition.y - transform.position.y);
            float panXTopAdjustment = 0.0f;
            float adjustXOnBound = Mathf.Abs(bottomOffsetCoef) / panDistanceYTop * panXTopAdjustment;
            if(bottomOffsetCoef > 0)
            {
                leftBound -= adjustXOnBound;
                rightBound -= adjustXOnBound;
            }
            else
            {
                leftBound += adjustXOnBound;
                rightBound += adjustXOnBound;
            }

            //Horizontal bounds
            if(newPos.x >= rightBound && vel.x > 0)
            {
                // Only motion heading further out is stopped, so a camera already past a bound can
                // still move back inside.
                xVel = 0;
                vel.x = 0;
            }
            else if(newPos.x < leftBound && vel.x < 0)
            {
                xVel = 0;
                vel.x = 0;
            }
            //Vertical Bounds
            if(newPos.y >= bottomBound && vel.y > 0 && transform.position.y >= bottomBound)
            {
                // Vertical branches are tried in order and the first match zeroes y; the last two
                // catch steps that would cross a bound from inside.
                yVel = 0;
                vel.y = 0;
            }
            else if(newPos.y < topBound && vel.y < 0 && transform.position.y < topBound)
            {
                yVel = 0;
                vel.y = 0;
            }
            else if(newPos.y >= bottomBound && vel.y > 0)
            {
                yVel = 0;
                vel.y = 0;
            }
            else if(newPos.y < topBound && vel.y < 0)
            {
                yVel = 0;
                vel.y = 0;
            }
            transform.Translate(vel);
        }

        void Awake()
        {

        }

        void OnEnable()
        {
            // Enabling resets the blocker count and resumes panning after 0.3 seconds; disabling
            // stops it at once.
            EnableTouches();
        }

        void OnDisable()
        {
            DisableTouches();
        }

        public void EnableTouchesCount()
        {
            // The guard keeps the count from going negative. Resuming is scheduled 0.1 seconds
            // later, and only when the count reaches zero.
            if(windowsCountForDisableTouch > 0)
                windowsCountForDisableTouch--;
            if(windowsCountForDisableTouch == 0)
                Invoke("SetGridMovement", 0.1f);
        }

        public void DisableTouchesCount()
        {
            windowsCountForDisableTouch++;
            xVel = 0;
            yVel = 0;
            canGridMove = false;
        }

        public void EnableTouches()
        {
            // Drops any outstanding blocker count, unlike EnableTouchesCount.
            windowsCountForDisableTouch = 0;
            Invoke("SetGridMovement", 0.3f);
        }

        public void DisableTouches()
        {
            windowsCountForDisableTouch = 0;
            xVel = 0;
            yVel = 0;
            canGridMove = false;
        }

        private void SetGridMovement()
        {
            canGridMove = true;
            // Clears a press and velocity left over from before blocking, so resuming does not
            // continue an old drag or glide.
            mouseDown = false;
            xVel = 0;
            yVel = 0;
        }

        public void UpdateBounds()
        {
            // Each threshold step is applied once, tracked by its flag, and undone when the size
            // rises above it again. Only one branch runs per call. Example: going from 2.5 to 1.9
            // adds 0.5 to each x margin on one call and 0.75 more on a later call.
            if(sceneCamera.orthographicSize < 2.3f && !isAlreadyZoomActionDone1)
            {
                isAlreadyZoomActionDone1 = true;

                panDistanceXLeft += 0.5f;
                panDistanceXRight += 0.5f;
                panDistanceYTop += 0.15f;
                panDistanceYBottom += 0.15f;
                checkBoundsAndTranslate();
            }
            else if(sceneCamera.orthographicSize < 2.0f && !isAlreadyZoomActionDone2)
            {
                isAlreadyZoomActionDone2 = true;

                panDistanceXLeft += 0.75f;
                panDistanceXRight += 0.75f;
                panDistanceYTop += 0.35f;
                panDistanceYBottom += 0.35f;
                checkBoundsAndTranslate();
            }
            else if(sceneCamera.orthographicSize > 2.3f && isAlreadyZoomActionDone1)
            {
                isAlreadyZoomActionDone1 = false;

                panDistanceXLeft -= 0.5f;
                panDistanceXRight -= 0.5f;
                panDistanceYTop -= 0.15f;
                panDistanceYBottom -= 0.15f;
                checkBoundsAndTranslate();
            }
            else if(sceneCamera.orthographicSize > 2.0f && isAlreadyZoomActionDone2)
            {
                isAlreadyZoomActionDone2 = false;

                panDistanceXLeft -= 0.75f;
                panDistanceXRight -= 0.75f;
                panDistanceYTop -= 0.35f;
                panDistanceYBottom -= 0.35f;
                checkBoundsAndTranslate();
            }
            
        }
    }
}
