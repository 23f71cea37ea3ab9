/*
 * Zooms the same orthographic camera by pinch, mouse wheel and double click, keeping the size
 * between minScale and maxScale. A double click tweens the size to one limit with iTween. After
 * zoom changes, the count field drives a run of UpdateBounds calls so that FriendFarmEyeMovement
 * recomputes its pan box. Pinching turns panning off, and it is turned back on once fewer than two
 * touches remain.
 */
using System.Collections;
using UnityEngine;
using VisitFarmSceneNs;

namespace VisitFarmSceneNs
{
    public class FriendFarmPinchController : MonoBehaviour
    {
        bool canZoomPerformed = true;
        public float scaleFactor = 75f;
        public float minScale = 1.77f; //Min possible scale
        public float maxScale = 2.5f; // Max possible scale
        public GameObject panelToPinch;
        UIScrollView uiDraggablePanel;
        bool isComeFromPinching = false;
        /// <summary>
        /// Update calls UpdateBounds while count is below 15, so setting it to 0 yields 15
        /// refreshes, and the starting 5 yields 10.
        /// </summary>
        int count = 5;
        public static bool IsCancelClick = false; // use in river script, to cancel click if cameraPinch action is over.
        FriendFarmEyeMovement _gridMovement;
        float lastClickTime;

        FriendFarmEyeMovement gridMovement
        {
            get
            {
                if(_gridMovement == null)
                {
                    _gridMovement = GetComponent<FriendFarmEyeMovement>();
                }
                return _gridMovement;
            }
        }

        float catchTime = 0.25f;

        void Start()
        {
            lastClickTime = Time.time;
        }

        Camera _sceneCamera;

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

        void Update()
        {
            if(Input.GetMouseButtonDown(0) && !IsCancelClick && gridMovement.CanGridMove()) // Left mouse button clicked.
            {
                // Two presses under 0.25 seconds apart toggle zoom: sizes above 2.0 tween to
                // minScale, others to maxScale. canZoomPerformed blocks a new toggle until
                // AnimationDone runs.
                if((Time.time - lastClickTime) < catchTime && canZoomPerformed) // double click performed on farm field, toggles zoom in or out.
                {
                    canZoomPerformed = false;
                    if(sceneCamera.orthographicSize > 2.0f)
                    {
                        DoZoomIn();
                    }
                    else
                    {
                        DoZoomOut();
                    }
                }
                lastClickTime = Time.time;
            }
            else if(Input.GetMouseButtonDown(0) && IsCancelClick)
            {
                // A press while the static flag is set clears it 0.1 seconds later and does not
                // count toward a double click.
                Invoke("RevertRiverClick", 0.1f);
            }
            if(count < 15)
            {
                count++;
                // Spread over frames because UpdateBounds applies at most one threshold step per
                // call.
                gridMovement.UpdateBounds();
            }
            if(Input.touchCount > 1)
            {
                // Called every pinch frame to keep panning off with zero velocity.
                gridMovement.DisableTouches();
                isComeFromPinching = true;
                if(Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if(Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        Vector2 currentPos = Input.GetTouch(0).position - Input.GetTouch(1).position;
                        Vector2 prevPos = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
                        // Fingers closing make the difference positive and enlarge the size.
                        // Example: spans of 300 then 225 give 75, and at scaleFactor 75 the size
                        // grows by 1.
                        float difference = prevPos.magnitude - currentPos.magnitude;
                        // Each direction applies only while the size is short of the limit it
                        // moves toward; the clamp below trims any overshoot.
                        if(difference > 0 && GetComponent<Camera>().orthographicSize < maxScale)
                        {
                            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize + difference / scaleFactor;
                        }
                        if(difference < 0 && GetComponent<Camera>().orthographicSize > minScale)
                        {
                            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize + difference / scaleFactor;
                        }
                    }
                }
            }
            else if(Input.touchCount < 2 && isComeFromPinching)
            {
                // Ending the pinch re-enables panning after its delay and restarts the bound
                // refreshes.
                gridMovement.EnableTouches();
                count = 0;
                isComeFromPinching = false;
            }
            // Wheel input shares scaleFactor with pinching; the clamp that follows holds both
            // within minScale and maxScale.
            GetComponent<Camera>().orthographicSize += Input.GetAxis("Mouse ScrollWheel") / scaleFactor;
            if(GetComponent<Camera>().orthographicSize > maxScale)
            {
                GetComponent<Camera>().orthographicSize = maxScale;
            }

            if(GetComponent<Camera>().orthographicSize < minScale)
            {
                GetComponent<Camera>().orthographicSize = minScale;
            }
        }

        void RevertRiverClick()
        {
            IsCancelClick = false;
        }

        void DoZoomIn()
        {
            // iTween calls AnimateFieldOfView with each eased size for one second, then
            // AnimationDone on this object.
            Hashtable hash = new Hashtable();
            hash.Add("from", sceneCamera.orthographicSize);
            hash.Add("to", minScale);
            hash.Add("time", 1);
            hash.Add("onupdate", "AnimateFieldOfView");
            hash.Add("oncomplete", "AnimationDone");
            hash.Add("oncompletetarget", gameObject);
            hash.Add("easetype", iTween.EaseType.easeInOutBack);
            
            iTween.ValueTo(gameObject, hash);
        }

        void AnimateFieldOfView(float newFieldOfView)
        {
            sceneCamera.orthographicSize = newFieldOfView;
        }

        void AnimationDone()
        {
            // Re-allows double-click zoom and restarts the 15 bound refreshes for the new size.
            canZoomPerformed = true;
            count = 0;
            Debug.Log("animaiton is done");
            gridMovement.UpdateBounds();
        }

        void DoZoomOut()
        {
            Hashtable hash = new Hashtable();
            hash.Add("from", sceneCamera.orthographicSize);
            hash.Add("to", maxScale);
            hash.Add("time", 1);
            hash.Add("onupdate", "AnimateFieldOfView");
            hash.Add("oncomplete", "AnimationDone");
            hash.Add("oncompletetarget", gameObject);
            hash.Add("easetype", iTween.EaseType.easeInOutBack);
            iTween.ValueTo(gameObject, hash);
        }
    }
}
