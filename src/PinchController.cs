/*
 * Zoom controller for an orthographic camera. Update handles a double click, a two-finger pinch
 * and the mouse wheel; the double click animates toward minScale. Each path changes
 * orthographicSize, which is then clamped between minScale and maxScale. Grid touches are disabled
 * while pinching, and after a pinch or zoom animation the count field has GridMovement refresh its
 * bounds for several frames.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GanjaFarm/Controllers/Camera Screen Pinch")]
public class PinchController : MonoBehaviour {
	public GameObject panelToPinch;
	private UIScrollView uiDraggablePanel;
	public float scaleFactor=25f;
	public static float maxScale=2f;
	public float minScale=0.5f;
	/// <summary>
	/// When set, the next mouse press does not count as a click, and the flag resets 0.1 seconds
	/// later.
	/// </summary>
	public static bool IsCancelClick=false;
	/// <summary>
	/// Blocks another double-click zoom until the running animation calls AnimationDone.
	/// </summary>
	private bool canZoomPerformed=true;
	/// <summary>
	/// Frames counted up to 15, each calling UpdateBounds. Setting it to 0 gives 15 refreshes, and
	/// the starting value of 5 gives 10 at startup.
	/// </summary>
	private int count=5;
	private bool isComeFromPinching=false;
    private float catchTime = 0.25f;
    private float lastClickTime;
	// Use this for initialization
	void Start () {
	    lastClickTime = Time.time;
    }

	Camera _sceneCamera;
	private Camera sceneCamera {
		get {
			if( _sceneCamera == null )
			{
				_sceneCamera = GetComponent<Camera>();
			}
			return _sceneCamera;
		}
	} 
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetMouseButtonDown(0) && !IsCancelClick && GameController.GridMovement.CanGridMove())
	    {

	        // Two presses less than catchTime (0.25 s) apart make a double click. The zoom runs
	        // only when the size is above 2; otherwise the guard is released at once.
	        if ((Time.time - lastClickTime) < catchTime && canZoomPerformed)
	        {

	            canZoomPerformed = false;
	            if (sceneCamera.orthographicSize>2f)
	            {

	                DoZoomIn();
	            }
	            else
	            {
	                canZoomPerformed = true;
	            }
	        }
	        lastClickTime = Time.time;

	    }
	    else if(Input.GetMouseButtonDown(0) && IsCancelClick)
	    {
	        Invoke("RevertRiverClick",0.1f);

	    }
	    if(count<15)
	    {
			count+=1;
			GameController.GridMovement.UpdateBounds();
		}
		if (Input.touchCount > 1)
		{
			GameController.GridMovement.DisableTouches();
			isComeFromPinching=true;
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if (Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					// Store both touches.
					Vector2 touchZero = Input.GetTouch(0).position;
					Vector2 touchOne = Input.GetTouch(1).position;

					// Previous finger distance minus the current one is positive when the fingers
					// moved together, which raises the size and zooms out. For example, fingers 50
					// pixels closer give +50/25 = +2.
					Vector2 prevTouchDeltaMag = (touchZero - Input.GetTouch(0).deltaPosition) - (touchOne - Input.GetTouch(1).deltaPosition);
					
					Vector2 preTouch=touchZero-touchOne;
					
					float diff=prevTouchDeltaMag.magnitude-preTouch.magnitude;
					
					
					if(diff>0)
					{
						// Each direction only steps while still inside its limit, and the clamp
						// below removes any overshoot.
						if(GetComponent<Camera>().orthographicSize<maxScale)
						{
							GetComponent<Camera>().orthographicSize+=diff/scaleFactor;
						}
					}
					if(diff<0)
					{
						if(GetComponent<Camera>().orthographicSize>minScale)
						{
							GetComponent<Camera>().orthographicSize+=diff/scaleFactor;
						}
					}
					
				}
			}
		}
		else if(Input.touchCount<2 && isComeFromPinching)
		{
			GameController.GridMovement.EnableTouches();
			count=0;
			isComeFromPinching=false;
		
		}
		GetComponent<Camera>().orthographicSize+=Input.GetAxis ("Mouse ScrollWheel")/scaleFactor;
		if(GetComponent<Camera>().orthographicSize>maxScale)
		{
			GetComponent<Camera>().orthographicSize=maxScale;
		}
		if(GetComponent<Camera>().orthographicSize<minScale)
		{
			GetComponent<Camera>().orthographicSize=minScale;
		}
		
	}

    void RevertRiverClick()
    {
         IsCancelClick = false;
    }

    /// <summary>
    /// Tweens the size from its current value to minScale over one second. Each value is written
    /// through AnimateFieldOfView, and AnimationDone runs at the end.
    /// </summary>
    void DoZoomIn() {
        Hashtable hash = new Hashtable();
		hash.Add("from",sceneCamera.orthographicSize);
		hash.Add("to",minScale);
        hash.Add("time", 1);
        hash.Add("onupdate", "AnimateFieldOfView");
        hash.Add("oncomplete", "AnimationDone");
        hash.Add("oncompletetarget", gameObject);
        hash.Add("easetype", iTween.EaseType.easeInOutBack);
        iTween.ValueTo(gameObject, hash);
	}

	void AnimateFieldOfView( float newFieldOfView )
	{

		sceneCamera.orthographicSize=newFieldOfView;
	}

	void AnimationDone()
	{
               canZoomPerformed = true;
		count = 0;
		Debug.Log("animaiton is done");
		GameController.GridMovement.UpdateBounds();
	}

	/// <summary>
	/// Same animation, but toward maxScale.
	/// </summary>
	void DoZoomOut() {
		Hashtable hash = new Hashtable();
		hash.Add("from",sceneCamera.orthographicSize);
		hash.Add("to",maxScale);
		hash.Add("time", 1);
		hash.Add("onupdate", "AnimateFieldOfView");
		hash.Add("oncomplete", "AnimationDone");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("easetype", iTween.EaseType.easeInOutBack);
		iTween.ValueTo(gameObject, hash);
	}


}
