/*
 * Shows the item the errand boy brought back as a clickable box and hands it to the player on
 * click. The placed state lives in a static flag mirrored in PlayerPrefs together with the sprite,
 * item name and quantity, so Start can restore a pending item after a reload. SetSprite records an
 * item without showing it, EnableSprite reveals it, and CollectItem grants it, clears the saved
 * flag and starts the two-hour wait.
 */
using UnityEngine;

public class ErrandBoyBuyItem : MonoBehaviour 
{
	[SerializeField]
	private GameObject animObject=null;
	[HideInInspector]
	public int selectedItemQuantity;
	private string selectedItemSpriteName;
	[HideInInspector]
	public string selectedItemName;
	[SerializeField]
	private UISprite itemSprite;
	/// <summary>
	/// Static, so it is shared by every instance and outlives this object; SetSprite sets it and
	/// CollectItem clears it.
	/// </summary>
	public static bool IsItemPlaced = false;
	private ErrandBoyController errandBoyController;
	// Use this for initialization
	void Start () 
	{
		GameObject errandControllerObject = GameObject.FindGameObjectWithTag ("ErrandBoyController");
		if (errandControllerObject != null) {
			errandBoyController = errandControllerObject.GetComponent<ErrandBoyController> ();
		}
		int val = PlayerPrefs.GetInt ("ErrandBoy_Searched_IsItemPlaced", 0);
		if (val == 1) {
			string spriteName = PlayerPrefs.GetString ("ErrandBoy_Searched_SpriteName");
			string itemName = PlayerPrefs.GetString ("ErrandBoy_Searched_ItemName");
			int quantity = PlayerPrefs.GetInt ("ErrandBoy_Searched_Quantity");
			SetSprite (spriteName, itemName, quantity);
			EnableSprite (true);
		}
	}

	void OnClick(){
		CollectItem ();
	}

	public void CollectItem(){
		Debug.Log ("Errand boy box clicked");
		AudioBox.PlayAudio ("unlockupgrade");
		if (IsItemPlaced) {
			GameController.AddData(selectedItemName,selectedItemQuantity);
			IsItemPlaced = false;
			PlayerPrefs.SetInt ("ErrandBoy_Searched_IsItemPlaced", 0);
			EnableSprite (false);
			errandBoyController.AssignItemAnimation(selectedItemSpriteName, selectedItemQuantity);
			errandBoyController.SetNextAvailabilityTime();
		} 
		// Runs even when nothing was placed, so every click sends the errand boy to sleep.
		ErrandBoyManager.getInstance ().SetErrandBoyState (ErrandBoyManager.ErrandBoyState.sleeping);
	}

	public void SetSprite(string spriteName,string itemName, int quantity){
		this.selectedItemName = itemName;
		this.selectedItemQuantity = quantity;
		this.selectedItemSpriteName = spriteName;
		this.itemSprite.spriteName = spriteName;
		itemSprite.MakePixelPerfect ();
		IsItemPlaced = true;
		PlayerPrefs.SetInt ("ErrandBoy_Searched_IsItemPlaced", 1);
		SaveInfo(spriteName,itemName,quantity);
	}

	public void EnableSprite(bool val=true){
		itemSprite.enabled = val;
		animObject.SetActive (val);
		// The collider follows visibility, so a hidden box receives no OnClick.
		gameObject.GetComponent <BoxCollider>().enabled = val;
	}

	private void SaveInfo(string spriteName,string itemName, int quantity){
		PlayerPrefs.SetString("ErrandBoy_Searched_SpriteName",spriteName);
		PlayerPrefs.SetString("ErrandBoy_Searched_ItemName",itemName);
		PlayerPrefs.SetInt("ErrandBoy_Searched_Quantity",quantity);
	}
}
