/*
 * Pans an orthographic scene camera by mouse drag with damped inertia, keeps it inside pan limits
 * around a start position, and runs the cloud and zoom-in sequence at game start. Update turns the
 * drag offset into a velocity, and checkBoundsAndTranslate damps it, drops steps that pass a limit
 * and moves the transform. canGridMove gates both; the touch enable and disable methods set it.
 * UpdateBounds widens or narrows the limits in two tiers as the orthographic size crosses 2.3 and
 * 2. Pause, resume and quit hooks post game state, and on resume the server time is refetched
 * before the resume notification goes out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EyeMovement : MonoBehaviour
{
	public Vector3 CameraPosition;

	public float panDistanceXLeft;
	
	public float panDistanceXRight;
	
	public float panDistanceYTop;
	
	public float panDistanceYBottom;
	/// <summary>
	/// Number of open callers that froze panning through DisableTouchesCount; panning returns only
	/// when EnableTouchesCount brings it back to zero.
	/// </summary>
	private int windowsCountForDisableTouch;
	public GameObject cloud1;
	public GameObject cloud2;
	public Animation leaveAnimation;
	/// <summary>
	/// Set while the first tier (size below 2.3) is applied, so UpdateBounds adds and removes it
	/// only once each way; the next flag does the same for the tier below 2.
	/// </summary>
	private bool isAlreadyZoomActionDone1 = false;
	private bool isAlreadyZoomActionDone2 = false;
	/// <summary>
	/// Centre from which all four pan limits are measured.
	/// </summary>
	private Vector3 initialCameraPosition;

	/// <summary>
	/// World point under the pointer at press time; it stays fixed for the whole drag, so the
	/// velocity follows the total drag offset, not per-frame motion.
	/// </summary>
	private Vector2 dragStartPos;
	private Vector2 dragEndPos;
	Vector3 temp = Vector2.zero;

	float xVel, yVel;

	private bool canGridMove = true;
	/// <summary>
	/// Per-frame damping: each step keeps 93% of the velocity.
	/// </summary>
	float fact = 0.93f;

	float leastBound = 0.005f;

	private bool mouseDown;

	private bool isQuitting;

	private Camera _sceneCamera;

	/// <summary>
	/// Finds the Camera on this GameObject on first use and caches it.
	/// </summary>
	public Camera sceneCamera
	{
		get
		{
			if (_sceneCamera == null)
			{
				_sceneCamera = gameObject.GetComponent<Camera>();
			}
			return _sceneCamera;
		}
	}

	public bool CanGridMove()
	{
		return canGridMove;
	}
	private void Update()
	{
		
		// Frames with two or more touches skip panning entirely and leave the velocity as it was.
		if (!canGridMove || Input.touchCount > 1) return;
		
		if (Input.GetMouseButtonDown(0))
		{
			mouseDown = true;
			dragEndPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
			dragEndPos = sceneCamera.ScreenToWorldPoint(dragEndPos);
			dragStartPos = dragEndPos;
		}
		if (Input.GetMouseButtonUp(0))
		{
			mouseDown = false;
		}

		if (mouseDown)
		{
			dragEndPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
			dragEndPos = sceneCamera.ScreenToWorldPoint(dragEndPos);

			// Lerp toward 0 by 0.3 keeps 70% of the offset: dragging 1 world unit right gives xVel
			// -0.7, moving the camera left so the scene follows the pointer.
			var differenceX = Mathf.Lerp(dragEndPos.x - dragStartPos.x, 0, 0.3f);
			var differenceY = Mathf.Lerp(dragEndPos.y - dragStartPos.y, 0, 0.3f);

			// Offsets under 0.05 world units count as a hold and stop the camera.
			if ((dragStartPos - dragEndPos).magnitude > 0.05f)
			{
				xVel = -differenceX; 
				yVel = -differenceY;
			}
			else
			{
				xVel = 0;
				yVel = 0;
			}
		}

		// Inertia runs only while either velocity exceeds 0.005; a 0.7 velocity, multiplied by
		// 0.93 each frame, drops below that after about 68 frames.
		leastBound = 0.005f;
		if (Mathf.Abs(xVel) > leastBound || Mathf.Abs(yVel) > leastBound)
		{
			checkBoundsAndTranslate();
		}
	}

	void OnApplicationQuit()
	{
		// The guard lets the second OnApplicationQuit, raised by Application.Quit in
		// QuitAfter5Seconds, go through instead of cancelling again.
		if (isQuitting)
			return;
		isQuitting = true;
		SCGameStateHandler.Instance.postGameState(false);
		// The first quit is cancelled after the game state post starts; QuitAfter5Seconds quits
		// for real five seconds later.
		Application.CancelQuit();
		StartCoroutine(QuitAfter5Seconds());
	}

	IEnumerator QuitAfter5Seconds()
	{
		yield return new WaitForSeconds(5);
		Debug.LogError("Ewally");
		Application.Quit();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// The camera's local position is reset to zero on both pause and resume.
		GameController.GridMovement.sceneCamera.gameObject.transform.localPosition = Vector3.zero;
		if ( pauseStatus == false )
		{
			// On resume the resume notification is sent only after the server time fetch succeeds
			// or fails.
			StartCoroutine(GetTime());
		}
		else
		{
			if (ServerConstants.gameType == GameType.Normal)
			{
				if (GameStateManager.Instance().ShouldPostGameState)
					SCGameStateHandler.Instance.forcePostGameState();
			}
		}

		if (DeductionAnimation.instance != null)
			DeductionAnimation.instance.CleanMemoryAfterTime(0);
	}

	IEnumerator GetTime()
	{
		// Without internet this waits one frame, shows the popup and stops; the loading indicator
		// is never shown and ResumeGameSuccess is not called.
		if (!GFUtil.IsInternetAvailable())
		{
			yield return null;
			GFUtil.ShowInternetConnectionPopup(true, null, "Unable to establish connection with the server. Check your internet connection and try again.");
			yield break;
		}
		GFUtil.ShowLoadingIndicator(true, false);
		StartCoroutine(FetchTimeFromServer());
	}

	IEnumerator FetchTimeFromServer()
	{
		var requestTime = new WWW(ServerConstants.SOCIAL_SERVER_TIME_URL);
		yield return requestTime;
		string response = string.Empty;
		if (string.IsNullOrEmpty(requestTime.error))
		{
			response = requestTime.text;
			// The time object is read under "Response" and, if that is absent, under "response".
			ELMap map = new ELMap(Utils.JsonSerializer.Decode(response) as Hashtable);
			map = map.GetProperty("Response") as ELMap;
			if (map == null)
			{
				map = new ELMap(Utils.JsonSerializer.Decode(response) as Hashtable);
				map = map.GetProperty("response") as ELMap;
			}
			SetServerTime(map);
		}
		else
		{
			// A failed request still resumes, keeping the previous GameController.serverTime.
			ResumeGameSuccess();
		}
	}

	void SetServerTime(ELMap jsonMap_)
	{
		// time holds seconds since the Unix epoch; 3600 gives one hour past it.
		double seconds = System.Convert.ToDouble(jsonMap_.GetProperty("time"));
		System.DateTime dt = new System.DateTime(1970, 01, 01);
		dt = dt.AddSeconds(seconds);
		GameController.serverTime = dt;
		Debug.Log("date time is " + dt + " seconds " + GFUtil.getServerTimeInSeconds() + " UTC " + System.DateTime.UtcNow);
		ResumeGameSuccess();
	}

	void ResumeGameSuccess()
	{
		GFUtil.realTimeSinceStartupOnGameResume = Time.realtimeSinceStartup;
		GFUtil.ShowLoadingIndicator(false, false);
		GlobalNotifier.Notify(GlobalNotifier.NotificationId.ResumeGameSucess);
	}



	void checkBoundsAndTranslate()
	{
		if (!canGridMove)
		{
			return;
		}
		// Velocity is damped before use, so the first step of a 0.7 drag moves 0.651.
		xVel = xVel * fact;
		yVel = yVel * fact;
		temp.x = xVel;
		temp.y = yVel;
		var translateValue = temp;
		var newCameraPos = Vector3.zero;
		newCameraPos.x = transform.position.x + translateValue.x;
		newCameraPos.y = transform.position.y + translateValue.y;
		// x may run from the start x minus panDistanceXLeft to plus panDistanceXRight, and y from
		// the start y minus panDistanceYTop to plus panDistanceYBottom.
		var xPosThatLimitsPanRight = initialCameraPosition.x + panDistanceXRight;
		var xPosThatLimitsPanLeft = initialCameraPosition.x - panDistanceXLeft;
		var xPosThatLimitsPanBottom = initialCameraPosition.y + panDistanceYBottom;
		var xPosThatLimitsPanUp = initialCameraPosition.y - panDistanceYTop;

		var cameraYAxisDifference = initialCameraPosition.y - transform.position.y;
		var leftDiagonalValue = 0f;
		// With leftDiagonalValue at 0 this correction is 0, so the shifts below leave the x limits
		// unchanged.
		var actualCorrectValue = Mathf.Abs(cameraYAxisDifference) / panDistanceYTop * leftDiagonalValue;

		if (cameraYAxisDifference > 0)
		{
			xPosThatLimitsPanLeft = xPosThatLimitsPanLeft - actualCorrectValue;
			xPosThatLimitsPanRight = xPosThatLimitsPanRight - actualCorrectValue;
		}
		else
		{
			xPosThatLimitsPanLeft = xPosThatLimitsPanLeft + actualCorrectValue;
			xPosThatLimitsPanRight = xPosThatLimitsPanRight + actualCorrectValue;
		}

		// An axis is stopped only while moving further out, so moving back toward the centre still
		// works; the step is dropped, not clipped, so the camera can stop up to one step short of
		// a limit.
		if (newCameraPos.x >= xPosThatLimitsPanRight && translateValue.x > 0)
		{
			xVel = 0;
			translateValue.x = 0;
		}
		else if (newCameraPos.x < xPosThatLimitsPanLeft && translateValue.x < 0)
		{
			xVel = 0;
			translateValue.x = 0;
		}
		// The y limits also stop any step that would cross a limit from inside.
		if ((newCameraPos.y >= xPosThatLimitsPanBottom && transform.position.y < xPosThatLimitsPanBottom) || (newCameraPos.y >= xPosThatLimitsPanBottom && translateValue.y > 0))
		{
			yVel = 0;
			translateValue.y = 0;
		}
		else if ((newCameraPos.y < xPosThatLimitsPanUp && transform.position.y >= xPosThatLimitsPanUp) || (newCameraPos.y < xPosThatLimitsPanUp && translateValue.y < 0))
		{
			yVel = 0;
			translateValue.y = 0;
		}

		transform.Translate(translateValue);
	}

	private void Awake()
	{
		// Registers this instance as GameController.GridMovement, which the zoom and pause
		// handlers here go through.
		GameController.GridMovement = this;
	}
	private void OnEnable()
	{
		EnableTouches();
	}
	private void OnDisable()
	{
		DisableTouches();
	}
	/// <summary>
	/// Example: two popups disable, count 2; closing one leaves 1 and panning frozen; closing the
	/// second reaches 0 and panning returns 0.1 s later. At 0 already, a call still schedules it.
	/// </summary>
	public void EnableTouchesCount()
	{
		if (windowsCountForDisableTouch > 0)
		{
			windowsCountForDisableTouch--;
		}
		if (windowsCountForDisableTouch == 0)
		{
			Invoke("SetGridMovement", 0.1f);
		}
	}

	public void DisableTouchesCount()
	{
		windowsCountForDisableTouch++;
		xVel = 0;
		yVel = 0;
		canGridMove = false;
	}

	/// <summary>
	/// Clears any nested count and re-enables after 0.3 s; DisableTouches also clears the count but
	/// freezes at once.
	/// </summary>
	public void EnableTouches()
	{
		windowsCountForDisableTouch = 0;
		Invoke("SetGridMovement", 0.3f);
	}

	public void DisableTouches()
	{
		windowsCountForDisableTouch= 0;
		
		xVel = 0;
		yVel = 0;
		canGridMove = false;
	}
	/// <summary>
	/// Clearing mouseDown and velocity stops a press held during the freeze from moving the camera
	/// once panning returns.
	/// </summary>
	void SetGridMovement()
	{
		canGridMove = true;
		mouseDown = false;
		xVel = 0;
		yVel = 0;
	}

	/// <summary>
	/// The else-if chain changes one tier per call: after the zoom to 1.8 with both flags clear,
	/// one call adds only the 0.50/0.15 tier, and the 0.75/0.35 tier needs another call.
	/// </summary>
	public void UpdateBounds()
	{
		if (sceneCamera.orthographicSize < 2.3f && !isAlreadyZoomActionDone1)
		{
			isAlreadyZoomActionDone1 = true;
			panDistanceXLeft = panDistanceXLeft + 0.50f;	// for 2.3 size
			panDistanceXRight = panDistanceXRight + 0.50f;	// for 2.3 size
			panDistanceYTop = panDistanceYTop + 0.15f;	// for 2.3 size
			panDistanceYBottom = panDistanceYBottom + 0.15f;	// for 2.3 size
			checkBoundsAndTranslate();
		}
		else if (sceneCamera.orthographicSize < 2f && !isAlreadyZoomActionDone2)
		{
			isAlreadyZoomActionDone2 = true;
			panDistanceXLeft = panDistanceXLeft + 0.75f;	// for 2 size
			panDistanceXRight = panDistanceXRight + 0.75f;	// for 2 size
			panDistanceYTop = panDistanceYTop + 0.35f;	// for 2 size
			panDistanceYBottom = panDistanceYBottom + 0.35f;	// for 2 size
			checkBoundsAndTranslate();
		}
		else if (sceneCamera.orthographicSize > 2.3f && isAlreadyZoomActionDone1)
		{
			isAlreadyZoomActionDone1 = false;
			panDistanceXLeft = panDistanceXLeft - 0.50f;	// for 2.3 size
			panDistanceXRight = panDistanceXRight - 0.50f;	// for 2.3 size
			panDistanceYTop = panDistanceYTop - 0.15f;	// for 2.3 size
			panDistanceYBottom = panDistanceYBottom - 0.15f;	// for 2.3 size
			checkBoundsAndTranslate();
		}
		else if (sceneCamera.orthographicSize > 2f && isAlreadyZoomActionDone2)
		{
			isAlreadyZoomActionDone2 = false;
			panDistanceXLeft = panDistanceXLeft - 0.75f;	// for 2 size
			panDistanceXRight = panDistanceXRight - 0.75f;	// for 2 size
			panDistanceYTop = panDistanceYTop - 0.35f;	// for 2 size
			panDistanceYBottom = panDistanceYBottom - 0.35f;	// for 2 size
			checkBoundsAndTranslate();
		}
	}

	void DoCloudAnimation()
	{
		// Both clouds move to these local positions over 2.5 s with an ease-in-back curve.
		Vector3 newPosition1 = new Vector3 (-784, 836, 0);
		Vector3 newPosition2 = new Vector3 (696, 0, 0);
		
		Hashtable ht1 = new Hashtable();
		ht1.Add("position", newPosition1);
		ht1.Add("time", 2.5f);
		ht1.Add("islocal", true);
		ht1.Add("easetype", iTween.EaseType.easeInBack);

		Hashtable ht2 = new Hashtable();
		ht2.Add("position", newPosition2);
		ht2.Add("time", 2.5f);
		ht2.Add("islocal", true);
		ht2.Add("easetype", iTween.EaseType.easeInBack);

		iTween.MoveTo (cloud1, ht1);
		iTween.MoveTo (cloud2, ht2);
	}
	public void DoZoomInAtGameStart()
	{
		GameController.GridMovement.canGridMove = false;
		GameController.GridMovement.DisableTouches();
		DoCloudAnimation();
		// The zoom starts 1.5 s in, while the 2.5 s cloud move is still running.
		Invoke("ZoomInGameView",1.5f); 
	}
	void ZoomInGameView()
	{
		// Once the static flag is set, later calls do nothing.
		if (GameController.isZoomInDoneOnce)
			return;

		GameController.isZoomInDoneOnce = true;

		leaveAnimation.Play();

		float fieldOfViewVal = 1.8f;
		Hashtable ht = new Hashtable();
		// iTween.ValueTo eases orthographicSize from its current value to 1.8 over 2 s, calling
		// AnimateFieldOfView on each update and AnimationDone at the end.
		ht.Add("from", sceneCamera.orthographicSize);
		ht.Add("to", fieldOfViewVal);
		ht.Add("time", 2f);
		ht.Add("onupdate", "AnimateFieldOfView");
		ht.Add("oncomplete", "AnimationDone");
		ht.Add("oncompletetarget", gameObject);
		ht.Add("easetype", iTween.EaseType.easeOutSine);
		iTween.ValueTo(gameObject, ht);
	}

	void AnimateFieldOfView(float newFieldOfView)
	{
		sceneCamera.orthographicSize = newFieldOfView;
	}

	void AnimationDone()
	{ 
		cloud1.SetActive (false);
		cloud2.SetActive (false);
		Debug.Log ("animaiton is done");
		// canGridMove is set directly here, and EnableTouches sets it again after 0.3 s while also
		// clearing velocity and mouseDown.
		GameController.GridMovement.canGridMove = true;
		PinchController.maxScale = 2.5f;
		GameController.GridMovement.UpdateBounds ();
		GameController.GridMovement.EnableTouches();
		Invoke("DestroyLeave",2f);
	}

	void DestroyLeave()
	{
		// Skipped when leaveAnimation is null or its object is already destroyed.
		if (leaveAnimation != null) 
		{
			Destroy(leaveAnimation.gameObject);
		}
	}
}
