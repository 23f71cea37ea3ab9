/*
 * Plays random animated effects on the river. At start, the child items found are indexed by type
 * as hidden templates. A tap on the water item clones one template at the touch point, and each
 * clone destroys itself when its animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class RiverController : MonoBehaviour 
{
	/// <summary>
	/// The first four values (0 to 3) are the effect types, and OnItemClick casts random integers
	/// onto them, so their order matters.
	/// </summary>
	public enum ItemTypeId {
		
		EyesIntro, 
		FishJump,
		SplashLarge,
		SplashSmall,
		
		RiverItemsCount,
		
		Default,
		RiverWater
	}
	
	public bool JustAnimations = false;
	public RiverItemBase[] childRiverItems;
	public Dictionary<ItemTypeId, RiverItemBase> RiverItems = new Dictionary<ItemTypeId, RiverItemBase>(); 
	public void OnItemClick(RiverItemBase sender)
	{
		// The cancel flag is set for every item tap, not only water taps.
		PinchController.IsCancelClick = true;
		if(sender.ItemType == ItemTypeId.RiverWater)
		{
			AudioBox.PlayAudio("WaterSplash");

			ItemTypeId typeId = ItemTypeId.EyesIntro;
			
			// The random value in [-1, 4] is rounded. Below -0.5 gives -1, which maps to
			// SplashSmall, and 3.5 or more gives 4, which maps to SplashLarge. For example, 1.3
			// becomes 1 (FishJump) and 2.6 becomes 3 (SplashSmall).
			float chance = Random.Range(-1f, 4f);

			int chanceint = Mathf.RoundToInt(chance);

			if (chanceint < 0)
				typeId = ItemTypeId.SplashSmall;
			else if (chanceint >= 4)
				typeId = ItemTypeId.SplashLarge;
			else
				typeId = (ItemTypeId)chanceint;

			// Each of the four effect types needs a template child, or this lookup throws.
			GameObject instance = Instantiate(RiverItems[typeId].gameObject) as GameObject;
			if (instance == null)
			{
				Debug.LogError("Can't instantiate!");
				return;
			}
			
			instance.transform.parent = this.transform;
			// The touch pixel is turned into a clamped viewport position so the clone lands under
			// the finger.
			Vector3 targetPos = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(Mathf.Clamp01(UICamera.currentTouch.pos.x/ Screen.width), Mathf.Clamp01(UICamera.currentTouch.pos.y / Screen.height), -2f));
			instance.transform.position = targetPos;

			UISprite sprite = instance.GetComponent<UISprite>();
			sprite.MakePixelPerfect();

			targetPos = instance.transform.localPosition;
			// The local depth is forced back to -2 after positioning and pixel snapping.
			targetPos.z = -2f;
			instance.transform.localPosition = targetPos;
			
			sprite.enabled = true;
			UISpriteAnimationWithFinish anim = instance.GetComponent<UISpriteAnimationWithFinish>();
			anim.enabled = true;
			
			instance.SetActive(true);
		}
	}
	
	void Start () 
	{
		// Inactive children are included. Water and Default items are left out of the index, and a
		// later child of the same type replaces an earlier one.
		childRiverItems = transform.GetComponentsInChildren<RiverItemBase>(true);
		if (childRiverItems == null || childRiverItems.Length == 0) return;
		
		for (int i = 0; i < childRiverItems.Length; i++)
		{
			if (childRiverItems[i].ItemType == ItemTypeId.Default || childRiverItems[i].ItemType == ItemTypeId.RiverWater)
				continue;
			RiverItems[childRiverItems[i].ItemType] = childRiverItems[i];
		}
		
		if (JustAnimations)
			return;
		
		foreach(var kvp in RiverItems)
		{
			if (kvp.Value.ItemType == ItemTypeId.RiverWater)
				continue;
			// Templates are hidden with their animation stopped and set not to loop. Clones switch
			// sprite and animation back on, so each clone plays once.
			kvp.Value.gameObject.SetActive(false);
			var anim = kvp.Value.GetComponent<UISpriteAnimationWithFinish>();
			anim.enabled = false;
			anim.loop = false;
			var sprite = kvp.Value.GetComponent<UISprite>();
			sprite.enabled = false;
		}
	}
	
	void Update () 
	{
	
	}
}
