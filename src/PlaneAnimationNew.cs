/*
 * Plays the plane's departure and return, and holds the reward waiting after a trip.
 * DepartPlaneAnimation stores the coins, the experience and a pending flag in PlayerPrefs. FlyUp,
 * a 10-second wait and FlyDown then run in turn through iTween and Invoke callbacks that are found
 * by method name. Landing restores the collider and the idle sprite and marks the plane idle. Like
 * Start, landing shows the reward object if the flag is set. Clicking the reward clears the flag,
 * adds the stored amounts and plays floating coin and experience icons.
 */
using UnityEngine;
using System.Collections;

public class PlaneAnimationNew : MonoBehaviour {

    /// <summary>
    /// Sprite name restored on landing; the controller sets the same name on the repaired plane
    /// image.
    /// </summary>
    private const string Default_Sprite_Name = "machine_plane_1_0";
    /// <summary>
    /// Stored flag: 1 means a reward is waiting; 0 or absent means none.
    /// </summary>
    private const string PLANE_REWARD_ASSIGNED = "GanjaFarm_MachineData_IsPlaneRewardAssinged";

    [SerializeField]
    private Transform landingPosition;
    [SerializeField]
    private Transform[] flyUpPositions;
    [SerializeField]
    private Transform[] flyDownPositions;
    [SerializeField]
    private BoxCollider planeCollider;
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private UISpriteAnimationWithFinish spriteAnimation;
    [SerializeField]
    private GameObject rewardAnimation;

	// Use this for initialization
	void Start () {
        // A reward flagged before this object started is shown straight away.
        CheckIfRewardsNotAssigned();
	}

    /// <summary>
    /// Depart plane animation. 
    /// </summary>
    /// <param name="coins">Coins.</param>
    /// <param name="exp">Exp.</param>
    public void DepartPlaneAnimation(int coins, int exp)
    {
        // Written before the flight starts, so Start still finds the pending reward if the object
        // is loaded again.
        PlayerPrefs.SetInt(PLANE_REWARD_ASSIGNED, 1);
        PlayerPrefs.SetInt("PlaneCoinsReward", coins);
        PlayerPrefs.SetInt("PlaneExpReward", exp);

        spriteAnimation.enabled = true;
        // The collider stays off until FlyDownComplete, so the plane cannot be clicked while
        // flying.
        planeCollider.enabled = false;
        FlyUp();
    }

    /// <summary>
    /// Fly the plane up animation.
    /// </summary>
    private void FlyUp()
    {
        AudioBox.PlayAudio("planefly");
        // Snaps to the landing point so the path begins where the plane actually is.
        this.transform.position = landingPosition.position;
        Vector3[] path = new Vector3[4];
        path[0] = landingPosition.position;
        path[1] = flyUpPositions[0].position;
        path[2] = flyUpPositions[1].position;
        path[3] = flyUpPositions[2].position;
        Hashtable h = new Hashtable();
        h.Add("path", path);
        h.Add("time", 7);
        h.Add("easetype", iTween.EaseType.easeInSine);
        // iTween calls FlyUpComplete by name on this object after 7 seconds, so renaming that
        // method silently breaks the chain.
        h.Add("oncomplete", "FlyUpComplete");
        h.Add("oncompletetarget", this.gameObject);
        
        iTween.MoveTo(this.gameObject, h);
    }

    /// <summary>
    /// Flies the plane down animation.
    /// </summary>
    private void FlyDown()
    {
        AudioBox.PlayAudio("planefly");
        // Starts at the first descent point, so the plane reappears there rather than at the end
        // of the climb path.
        this.transform.position = flyDownPositions[0].position;
        Vector3[] path = new Vector3[3];
        path[0] = flyDownPositions[0].position;
        path[1] = flyDownPositions[1].position;
        path[2] = landingPosition.position;
        Hashtable h = new Hashtable();
        h.Add("path", path);
        h.Add("time", 5);
        h.Add("easetype", iTween.EaseType.easeOutCirc);
        h.Add("oncomplete", "FlyDownComplete");
        h.Add("oncompletetarget", this.gameObject);
        
        iTween.MoveTo(this.gameObject, h);
    }

    /// <summary>
    /// Flies up animation completed.
    /// </summary>
    private void FlyUpComplete()
    {
        AudioBox.StopAudio("planefly");
        // FlyDown is also called by name, 10 seconds after the climb ends.
        this.Invoke("FlyDown", 10f);
    }

    /// <summary>
    /// Fly down animation is complete.
    /// </summary>
    private void FlyDownComplete()
    {
        AudioBox.StopAudio("planefly");
        planeCollider.enabled = true;
        spriteAnimation.enabled = false;
        sprite.spriteName = Default_Sprite_Name;

        // Marking the plane idle lets the controller's order check run again instead of returning
        // early.
        PlaneOrderManager.planeEnumState = PlaneOrderManager.PlaneState.Idle;

        CheckIfRewardsNotAssigned();
    }

    /// <summary>
    /// Check if rewards not assigned.
    /// </summary>
    private void CheckIfRewardsNotAssigned()
    {
        if (PlayerPrefs.GetInt(PLANE_REWARD_ASSIGNED, 0) == 1)
        {
            rewardAnimation.SetActive(true);
        }
    }

    public void RewardAnimationOnClick(GameObject rewardPosition)
    {
        // The flag is cleared before paying out, so a second click cannot pay the same reward
        // twice.
        rewardAnimation.SetActive(false);
        PlayerPrefs.SetInt(PLANE_REWARD_ASSIGNED, 0);

        int coins = PlayerPrefs.GetInt("PlaneCoinsReward");
        int exp = PlayerPrefs.GetInt("PlaneExpReward");
        AudioBox.PlayAudio("sell");

        GameController.AddData("exp", exp);
        GameController.AddData("cash", coins);
        // The coroutine runs on DeductionAnimation.instance rather than on this object.
        DeductionAnimation.instance.StartCoroutine(ShowAnimation(rewardPosition, coins, exp));
    }
    
    private IEnumerator ShowAnimation(GameObject plane, int coin ,int xp) 
    {
		Vector3 pos = plane.transform.position;
		// Yields once before the coin icon appears.
		yield return new WaitForSeconds(0);
        
        // During the double-coins event only the label shows twice the coins, so 50 coins shows
        // +100; the amount passed to AddData above is the stored value.
        if(GFUtil.GetActiveEventName().Equals(EventManager.Events.PlaneDoubleCoins.ToString()))
        {
       		GameController.MoveOnScreenIcon (pos, new Vector2(0, 1.5f), 4, 0f, "icon_gold", "+"+coin*2);
        }
        else
        {
            GameController.MoveOnScreenIcon (pos, new Vector2(0, 1.5f), 4, 0f, "icon_gold", "+"+coin);
        }
		
		// The experience icon follows one second later at the same captured position.
		yield return new WaitForSeconds (1);            
            
       	GameController.MoveOnScreenIcon (pos, new Vector2(0, 1.5f), 4, 0f, "icon_exp", "+"+xp);
	}
}
