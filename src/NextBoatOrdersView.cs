/*
 * Shows three upcoming boat-order icons, a countdown to the boat's arrival, and a button that
 * spends 5 diamonds to bring the boat now. Grid touches are disabled in Start and enabled again in
 * OnDestroy, so they stay off while this view exists. Icons and the names shown on press both come
 * from order-list indexes 1, 5 and 10, so the list needs at least 11 entries.
 */
using UnityEngine;

public class NextBoatOrdersView : MonoBehaviour
{
	[SerializeField]
	UISprite itemSprite1, itemSprite2, itemSprite3;
	[SerializeField]
	UILabel diamondsLabel;
	[SerializeField]
	GameObject itemDetails;
	[SerializeField]
	UILabel selectedItemName;
	[SerializeField]
	UILabel arrivalTime;
	long remaingTimeInSeconds;
	
	void Start ()
	{
		GameController.GridMovement.DisableTouches();
	
		RefreshNextOrders();
		ShowRemainingTime ();
		
		// This matches the 5-diamond cost that OnDiamondButtonClicked checks and charges.
		diamondsLabel.text = "5";
	}

	void OnDestroy ()
	{
		GameController.GridMovement.EnableTouches();
	}
	
	void RefreshNextOrders ()
	{
		System.Collections.ArrayList list=BoatOrderManager.getInstance().GetBoatOrderList();
		
		if (list != null) {
			BoatOrderModel model = (BoatOrderModel)list[1];
			itemSprite1.spriteName = GFUtil.GetIconName (model.itemName);
			itemSprite1.MakePixelPerfect();
			
			model = (BoatOrderModel)list[5];
			itemSprite2.spriteName = GFUtil.GetIconName (model.itemName);
			itemSprite2.MakePixelPerfect();
			
			model = (BoatOrderModel)list[10];
			itemSprite3.spriteName = GFUtil.GetIconName (model.itemName);
			itemSprite3.MakePixelPerfect();
		}
	}
	
	public void OnDiamondButtonClicked ()
	{
		if(GameStateManager.Instance().User.Diamonds >= 5)
		{
			GameObject boatController =GameObject.FindGameObjectWithTag("BoatController");
			if(boatController != null)
			{
				// The charge is made by adding -5. The PlayerPrefs reset below runs whenever the
				// player has at least 5 diamonds, even if no boat controller is found.
				GameController.AddData("diamonds", -5);
				AudioBox.PlayAudio ("tap");
				boatController.GetComponent <BoatController>().ArriveBoat();
			}
			
			PlayerPrefs.SetInt("NewBoatOrderCreated",0);
		}
		else
		{
			GameController.OpenPurchasementScreen();
		}
	}
	
	public void OnItemPress (GameObject selectedItem)
	{
		AudioBox.PlayAudio ("tap");
		if(selectedItem.name.Equals("item1"))
		{
			selectedItemName.text = GFUtil.GetPresentableName (((BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[1]).itemName);
		}else if(selectedItem.name.Equals("item2"))
		{
			selectedItemName.text = GFUtil.GetPresentableName (((BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[5]).itemName);
		}else if(selectedItem.name.Equals("item3"))
		{
			selectedItemName.text = GFUtil.GetPresentableName (((BoatOrderModel)BoatOrderManager.getInstance().GetBoatOrderList()[10]).itemName);
		}
		
		// The details popup is placed 75 units above the pressed item, at the same depth.
		itemDetails.transform.localPosition = new Vector3(selectedItem.transform.localPosition.x, selectedItem.transform.localPosition.y +75 ,selectedItem.transform.localPosition.z);
		
		itemDetails.SetActive (true);
	}
	
	public void OnItemRelease ()
	{
		itemDetails.SetActive (false);
	}
	
	void ShowRemainingTime ()
	{
		long boatArriveTime=System.Convert.ToInt64(BoatManager.getInstance().boatModel.arrivalTime);
		long boatInterval=System.Convert.ToInt64(BoatManager.getInstance().boatModel.interval);
		long remainingTime = GFUtil.getRemainingTime(boatArriveTime,boatInterval);
		// When nothing remains, no countdown starts and the label keeps its initial text.
		if(remainingTime>0)
		{
			remaingTimeInSeconds = remainingTime;
			// Ticks at once and then every second. For example, 3 seconds left formats 3, 2 and
			// then 1, after which the label stops changing.
			InvokeRepeating("SetRemainingTimeText", 0, 1);
		}
				
	}
	
	void SetRemainingTimeText()
	{
		if(remaingTimeInSeconds >0)
		{
			arrivalTime.text = MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
			remaingTimeInSeconds--;
		}
	}
}
