/*
 * Flies a plane sprite along two cubic Bezier curves, using a small state machine stepped in
 * FixedUpdate. StartFlyUp builds the curves from the start point and markers and runs the motor on
 * the ground for MotorStartingPause. FlyUp then advances place from 0 to 1; past 1 the plane is
 * hidden for FlyOutOfLandTime in FlyOut. It then returns along FlyDown, and after another
 * MotorStartingPause on the ground the motor stops and the done icon is shown again.
 */
using UnityEngine;

public class PlaneAnimation : MonoBehaviour
{
	private enum StateId
	{
		Grounded,
		FlyOut,
		FlyUp,
		FlyDown
	}

	public Transform[] targets = new Transform[5];

	public float speed = 0.1f;

	public Transform[] FlyUpMarkers;

	public Transform[] FlyDownMarkers;

	public Transform LandingPointMarker;

	public Transform startPosition;

	public float MotorStartingPause = 3f;

	public float FlyOutOfLandTime = 5f;

	public GameObject doneIconPlaneOrder;

	private UISpriteAnimationWithFinish spriteAnimation;

	public Transform[] FlyUp;

	public Transform[] FlyDown;

	private PlaneAnimation.StateId state;

	/// <summary>
	/// Curve parameter, from 0 to 1, of the current flight leg, reset to 0 before each leg.
	/// </summary>
	public float place;

	private bool isMotorWorking;

	/// <summary>
	/// SmoothDamp velocity, carried across frames and across both legs.
	/// </summary>
	public Vector3 AirPlaneCurVelocity;

	/// <summary>
	/// Cubic Bezier with weights (1-t)^3, 3t(1-t)^2, 3t^2(1-t) and t^3. It needs at least four
	/// points, and t = 0 gives points[0] while t = 1 gives points[3].
	/// </summary>
	private Vector3 Bezie3(Vector3[] points, float t)
	{
		Vector3 result = (1f - t) * (1f - t) * (1f - t) * points[0];
		result += 3f * t * (1f - t) * (1f - t) * points[1];
		result += 3f * t * t * (1f - t) * points[2];
		result += t * t * t * points[3];
		return result;
	}

	private Vector3 Bezie3(Transform[] points, float t)
	{
		Vector3 result = (1f - t) * (1f - t) * (1f - t) * points[0].position;
		result += 3f * t * (1f - t) * (1f - t) * points[1].position;
		result += 3f * t * t * (1f - t) * points[2].position;
		result += t * t * t * points[3].position;
		return result;
	}

	/// <summary>
	/// The up curve runs from startPosition through the three FlyUpMarkers. The down curve runs
	/// through the three FlyDownMarkers back to startPosition. Each marker array needs at least
	/// three entries.
	/// </summary>
	private void LoadFlyPoints()
	{
		this.FlyUp = new Transform[4];
		this.FlyDown = new Transform[4];
		this.FlyUp[0] = this.startPosition;
		for (int i = 1; i < 4; i++)
		{
			this.FlyUp[i] = this.FlyUpMarkers[i - 1];
		}
		for (int j = 0; j < 3; j++)
		{
			this.FlyDown[j] = this.FlyDownMarkers[j];
		}
		this.FlyDown[3] = this.startPosition;
	}

	private void Start()
	{
		this.spriteAnimation = base.gameObject.GetComponent<UISpriteAnimationWithFinish>();
	}

	public void FixAtLandingPoint()
	{
		this.state = PlaneAnimation.StateId.Grounded;
		base.transform.position = this.startPosition.position;
	}

	private void StartMotor(bool isStart)
	{
		this.isMotorWorking = isStart;
		if (this.isMotorWorking)
		{
			this.spriteAnimation.enabled = true;
			AudioBox.PlayAudio("planefly");
		}
		else
		{
			this.spriteAnimation.enabled = false;
			AudioBox.StopAudio("planefly");
		}
	}

	public void StartFlyUp()
	{
		this.LoadFlyPoints();
		this.FixAtLandingPoint();
		this.place = 0f;
		this.EnableGameControls(false);
		this.StartMotor(true);
		base.StartCoroutine(this.PauseAndBeginFlyUp());
		this.doneIconPlaneOrder.SetActive(false);
	}

	private System.Collections.IEnumerator PauseAndBeginFlyUp()
	{
		
		// The plane waits on the ground with the motor running, and is placed on the start point
		// again just as it begins to climb.
		yield return new WaitForSeconds(this.MotorStartingPause);
		this.FixAtLandingPoint();
		this.state = PlaneAnimation.StateId.FlyUp;
		yield break;
	}

	public void StartFlyDown()
	{
		this.place = 0f;
		this.StartMotor(true);
		this.state = PlaneAnimation.StateId.FlyDown;
		this.planeSprite.enabled = true;
	}

	public void SetGrounded()
	{
		base.StartCoroutine(this.PauseAndSetGrounded());
	}

	private System.Collections.IEnumerator PauseAndSetGrounded()
	{
		yield return new WaitForSeconds(this.MotorStartingPause);
		this.FixAtLandingPoint();
		this.StartMotor(false);
		this.EnableGameControls(true);
		this.doneIconPlaneOrder.SetActive(true);
		yield break;
	}

	public void SetFlyOut()
	{
		base.StartCoroutine(this.FlyOutPause());
	}

	private System.Collections.IEnumerator FlyOutPause()
	{
		this.state = PlaneAnimation.StateId.FlyOut;
		this.StartMotor(false);
		this.planeSprite.enabled = false;
		yield return new WaitForSeconds(this.FlyOutOfLandTime);
		this.StartFlyDown();
		yield break;
	}

	private void UpdateStateMachine(float deltaTime)
	{
		switch (this.state)
		{
			case PlaneAnimation.StateId.Grounded:
			break;
			case PlaneAnimation.StateId.FlyUp:
			// place grows by speed per second, so with speed 0.1 a leg lasts about 10 seconds
			// whatever the fixed time step.
			this.place += this.speed * deltaTime;
			if (this.place > 1f)
			{
				// StartCoroutine runs FlyOutPause up to its first wait right away, so the state is
				// already FlyOut and this branch is not reached again.
				this.SetFlyOut();
			}
			else
			{
				Vector3 b = this.Bezie3(this.FlyUp, this.place);
				// Eases the plane toward the curve point with a one-step smooth time instead of
				// setting it directly.
				Vector3 newPos = Vector3.SmoothDamp(base.transform.position, b, ref this.AirPlaneCurVelocity, deltaTime);
				base.transform.position = newPos;
			}
			break;
			case PlaneAnimation.StateId.FlyOut:
			break;
			case PlaneAnimation.StateId.FlyDown:
			this.place += this.speed * deltaTime;
			// The state moves to Grounded before the grounding pause starts, so SetGrounded
			// starts only one coroutine per flight.
			if (this.place > 1f)
			{
				this.state = PlaneAnimation.StateId.Grounded;
				this.SetGrounded();
			}
			else
			{
				Vector3 b2 = this.Bezie3(this.FlyDown, this.place);
				Vector3 newPos2 = Vector3.SmoothDamp(base.transform.position, b2, ref this.AirPlaneCurVelocity, deltaTime);
				base.transform.position = newPos2;
			}
			break;
		}
	}

	private void FixedUpdate()
	{
		this.UpdateStateMachine(Time.fixedDeltaTime);
	}

	private UISprite _planeSprite;
	/// <summary>
	/// Cached lookup of the UISprite that hides the plane while it is out of view.
	/// </summary>
	private UISprite planeSprite
	{
		get
		{
			if(_planeSprite == null)
			{
				_planeSprite = GetComponent<UISprite>();
			}
			return _planeSprite;
		}
	}
	
	private void EnableGameControls(bool isEnabled)
	{
	
	
	}
}
