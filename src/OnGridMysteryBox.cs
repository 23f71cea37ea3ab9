/*
 * Places a mystery box prefab as a child of this grid object and handles clicks on it. A click
 * checks with MysteryBoxManager whether the box may be opened on the player's own farm or a
 * friend's. If it may, the chest-open animation plays and a reward animation follows; if not, a
 * popup appears under uiInterface. The box can also fade out and be destroyed.
 */
using UnityEngine;

public class OnGridMysteryBox : MonoBehaviour
{
	private static OnGridMysteryBox	instance;
	
	private UISpriteAnimation		animation_;
	private GameObject				box;
	
	[SerializeField] private Transform uiInterface;
	
	/// <summary>
	/// Stays null until Start runs, and each later Start on another object overwrites it.
	/// </summary>
	public static OnGridMysteryBox Instance
	{
		get
		{
			return instance;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		NGUITools.AddMissingComponent<GlobalRefreshRetranslator>(gameObject);
		
		// The collider stays off until a box is actually placed, so an empty spot cannot be
		// clicked.
		GetComponent<Collider>().enabled = false;
		
		instance = this;
	}
	
	public void LoadMysteryBoxFromPrefs ()
	{
		MysteryBoxManager.getInstance().loadMetaFromServerJson();
		
		MysteryBoxManager.getInstance().checkAndRunScheduleForMysteryBox();
	}
	
	private void placeMysteryBox ()
	{
		// Destroys any earlier box first, so at most one box child exists.
		remove();
		
		box = Instantiate(Resources.Load("Prefabs/MysteryBox")) as GameObject;
		
		if (box != null)
		{
			GetComponent<Collider>().enabled = true;
			
			transform.localPosition = (Vector3)MysteryBoxManager.getInstance().UserModel.BoxLocation;
			
			box.transform.parent = transform;
			box.transform.localPosition = Vector3.zero;
			box.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			animation_ = box.GetComponentInChildren<UISpriteAnimation>();
			
			if(animation_!=null) 
				animation_.loop = true;
		}
	}
	
	private void OnClick()
	{
		// Turning the collider off first makes each placed box take one click; only
		// placeMysteryBox turns it back on.
		GetComponent<Collider>().enabled = false;
		
		if (GameController.GetGameDataController().IsOnFriend)
		{
			friendFarmBox();
		}
		else
		{
			ownFarmBox();
		}
	}
	
	private void ownFarmBox ()
	{
		if (MysteryBoxManager.getInstance().canOpenOnOwnFarm())
		{
			openBox();
			// Recorded after openBox, whose CancelInvoke would drop the next box's placement.
			MysteryBoxManager.getInstance().openedOnOwnFarm();
		}
		else
		{
			AudioBox.PlayAudio("LockedMysteryBox");
			
			GameObject popup = Instantiate(Resources.Load("Prefabs/MysteryBoxPopup")) as GameObject;
			
			if (popup != null)
			{
				popup.transform.parent = uiInterface;
				popup.transform.localPosition = Vector3.zero;
				popup.transform.localScale = new Vector3(1.0f,1.0f);
			}
		}
	}
	
	private void friendFarmBox ()
	{
		if (MysteryBoxManager.getInstance().canOpenOnFriendFarm())
		{
			openBox();
		}
		else
		{
			GameObject popup = Instantiate(Resources.Load("Prefabs/MysteryBoxPopup")) as GameObject;
			
			if (popup != null)
			{
				popup.transform.parent = uiInterface;
				popup.transform.localPosition = Vector3.zero;
				popup.transform.localScale = new Vector3(1.0f,1.0f);
			}
		}
	}
	
	public void openBox ()
	{
		AudioBox.PlayAudio("UnlockedMysteryBox");

		animation_.loop = false;
		animation_.framesPerSecond = 14;
		animation_.namePrefix = "chest_open";
		animation_.Reset();
		
		// CancelInvoke drops every pending Invoke on this component, including a pending remove,
		// before the reward is scheduled.
		CancelInvoke();
		
		Invoke("openRewardAnimation", 1.0f);
	}
	
	private void openRewardAnimation ()
	{
		GameObject box = Instantiate(Resources.Load("Prefabs/RewardAnim")) as GameObject;
		
		if (box != null)
		{
			box.transform.parent = uiInterface;
			box.transform.localPosition = Vector3.zero;
			box.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}
	}
	
	public void playAnimAndRemoveFromGrid ()
	{
		animation_.enabled = false;
		
		Animation anim = box.GetComponentInChildren<Animation>();
		
		if (anim != null)
		{
			anim.Play("FadeOut");
		}
		
		// The 0.6 second delay lets FadeOut play before remove destroys the box.
		Invoke("remove", 0.6f);
	}
	
	public void remove ()
	{
		if (box != null)
		{
			Destroy(box);
		}
	}
}
