/*
 * Drives a character sprite that arrives, idles and leaves on timers once the user reaches level
 * 5. DoReadFromPrefs either places it idle at positionTo straight away or, if errandBoyController
 * reports it still unavailable, schedules ArriveErrandBoy for when the saved time runs out.
 * Arrival and departure play legacy Animation clips with the walking frames, and idling repeats
 * through OnIdleAnimationFinish every 4 seconds. It also shows a discount balloon when the
 * controller allows it and can float that balloon away with iTween.
 */
using System.Collections;
using UnityEngine;

public class ErrandBoyAnimation : MonoBehaviour, IGlobalRefreshReceiver
{
    public static ErrandBoyAnimation Instance = null;

    private const string IDLE_ANIM_PREFIX = "rastascooter_iddle";
    private const string WALK_ANIM_PREFIX = "rastascooter_walking";
    public static bool isDiscountActive;
    [SerializeField]
    private Transform positionFrom;

    [SerializeField]
    private Transform positionTo;

    [SerializeField]
    private ErrandBoyController errandBoyController;

    [SerializeField]
    private UISprite sprite;

    [SerializeField]
    private ErrandBoyBallon errandBoyBallon;

    [SerializeField]
    private GameObject discountBallon;

    [SerializeField]
    private UISpriteAnimationWithFinish spriteAnimation;

    private BoxCollider boxCollider;

	private void Awake()
	{
        Instance = this;

		boxCollider = GetComponent<BoxCollider>();
		// Kept off so the sprite cannot be tapped until DoReadFromPrefs or the idle state turns it
		// on.
		boxCollider.enabled = false;
        
		UISpriteAnimationWithFinish component = GetComponent<UISpriteAnimationWithFinish>();
		// The animation component is given this method's name to call when a non-looping run ends.
		component.OnFinishAnimation = "OnIdleAnimationFinish";
		NGUITools.AddMissingComponent<GlobalRefreshRetranslator>(base.gameObject);
	}

	public void DoReadFromPrefs()
	{
		if (GameStateManager.Instance().User.Level >= 5)
		{
			if (errandBoyController.IsErrandBoyUnavailabilityExpires())
			{
				base.transform.position = positionTo.position;
				boxCollider.enabled = true;
				OnIdleAnimationFinish();
				CheckForDiscountAvailability();
			}
			else
			{
				SetInvokeForAvailableErrandBoy();
			}
		}
	}

	private void SetInvokeForAvailableErrandBoy()
	{
		long unavailableTicks = errandBoyController.GetSavedUnavailableTime();
		long ticks = GFUtil.GetServerTime().Ticks;
		if (ticks < unavailableTicks)
		{
			unavailableTicks -= ticks;
			// Integer division drops the fraction: 90.5 s left is 905,000,000 ticks, giving a 90 s
			// Invoke. If the time has already passed, nothing is scheduled.
			long secondsLeft = unavailableTicks / System.TimeSpan.TicksPerSecond;
			Invoke("ArriveErrandBoy", secondsLeft);
			Debug.Log("errand boy time set is" + secondsLeft);
		}
	}

	public void ArriveErrandBoyOnce()
	{
		Invoke("ArriveErrandBoy", 7f);
	}

	private void ArriveErrandBoy()
	{
		GetComponent<Animation>().Play("ErrandBoyAnim");
		PlayMovingAnimation();
		CheckForDiscountAvailability();
	}

	private void PlayMovingAnimation()
	{
		// Taps are blocked while walking; PlayIdleAnimation re-enables them.
		boxCollider.enabled = false;
		spriteAnimation.namePrefix = WALK_ANIM_PREFIX;
		spriteAnimation.Reset();
	}

	private void PlayIdleAnimation()
	{
		spriteAnimation.namePrefix = IDLE_ANIM_PREFIX;
		spriteAnimation.loop = false;
		if (errandBoyController != null && ErrandBoyManager.getInstance().GetErrandBoyState() == ErrandBoyManager.ErrandBoyState.buyItem)
		{
			errandBoyController.PlaceBuyItemOnBoard();
		}
		boxCollider.enabled = true;
		if (ErrandBoyManager.getInstance().GetErrandBoyState() == ErrandBoyManager.ErrandBoyState.searchItem)
		{
			ShowErrandBoyBallon(true);
		}
	}

	public void OnIdleAnimationFinish()
	{
		// The 4 s delay plus loop = false makes idle play once, pause, then replay.
		Invoke("PlayIdleAnimaitonAgain", 4f);
	}

	private void PlayIdleAnimaitonAgain()
	{
		spriteAnimation.enabled = true;
		spriteAnimation.Reset();
		spriteAnimation.namePrefix = IDLE_ANIM_PREFIX;
		spriteAnimation.loop = false;
	}

	public void LeaveErrandBoy()
	{
		ShowErrandBoyBallon(false);
		GetComponent<Animation>().Play("ErrandBoyLeaveAnim");
		spriteAnimation.loop = true;
		PlayMovingAnimation();
	}

	private void LeaveAnimDone()
	{
		// It comes back only when the unavailability has expired, after 20 s.
		if (errandBoyController.IsErrandBoyUnavailabilityExpires())
		{
			Invoke("ArriveErrandBoy", 20f);
		}
	}

	private void ShowErrandBoyBallon(bool val = true)
	{
		errandBoyBallon.gameObject.SetActive(val);
		if (val)
		{
			errandBoyBallon.ShowErrandBoyBallon(errandBoyController.imageNameForBallon);
		}
		else
		{
			errandBoyBallon.HideErrandBoyBallon();
		}
	}

	private void CheckForDiscountAvailability()
	{
		// Both conditions are needed: a discount on offer and the errand boy not yet unlocked.
		if (errandBoyController.isErrandBoyDiscountAvailable() && !errandBoyController.IsErrandBoyUnlocked())
		{
			discountBallon.SetActive(true);
            isDiscountActive = true;
		}
	}

	public void PlayBallonAnimation()
	{
		discountBallon.GetComponent<BoxCollider>().enabled = true;
		discountBallon.GetComponent<TweenRotation>().enabled = false;
		// The rotation tween is stopped and reset to upright before the move. The balloon then
		// drifts to local (300, 1503, 0) over 35 s at constant speed.
		discountBallon.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Hashtable hashtable = new Hashtable();
		hashtable.Add("position", new Vector3(300f, 1503f, 0f));
		hashtable.Add("time", 35f);
		hashtable.Add("islocal", true);
		hashtable.Add("easetype", "linear");

		iTween.MoveTo(discountBallon, hashtable);
	}
}
