/*
 * Standalone page builder that reads shop items from an XML asset and lays out four cloned
 * containers per page, filling each ButtonBuyPlaceItem from the item's child tags. Start shows a
 * popup and loads page 1, and Update lets the A and Q keys switch to pages 2 and 1. It does not
 * derive from StoreManager, so ShopListener cannot select it.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;


[AddComponentMenu("GanjaFarm/Managers/Shoping Builder")]
public class ShopingManager : MonoBehaviour {

	public TextAsset shopItems;
	public GameObject emptyStoreContainer;
	public int currentPage;

	public List<GameObject> storeContainerList=new List<GameObject>();

	void Start ()
	{
		GameController.PopupMessage ("aya", "waqiwt", "readf");
		GetShopItems (1);
	}

	/// <summary>
	/// Checked every frame; each key press rebuilds the page from the XML.
	/// </summary>
	public void Update(){
		if (Input.GetKeyDown (KeyCode.A)) {
			GetShopItems(2);
		}
		if (Input.GetKeyDown(KeyCode.Q)) {
			GetShopItems(1);
		}
	}

	public void GetShopItems(int pageId)
	{
		XmlDocument xml=new XmlDocument();
		// The asset is parsed again on every call.
		xml.LoadXml(shopItems.text);
		int index=0;
		int page=pageId;
		int icount=0;
		currentPage=page;

		// Previous page objects are destroyed before the list is replaced.
		for (int i=0; i<storeContainerList.Count; i++) {
				DestroyObject (storeContainerList [i].gameObject);
		}

		storeContainerList=new List<GameObject>();

		XmlNodeList itemlist=xml.GetElementsByTagName("item");
		foreach(XmlNode items in itemlist)
		{
			// Page p takes indices (p-1)*4 through p*4-1; page 1 shows items 0..3.
			if (index < page*4 && index >= (page-1)*4)
			{
				GameObject instItem=(GameObject)Instantiate (emptyStoreContainer);
				instItem.transform.parent=emptyStoreContainer.transform.parent;
				// Same 100-unit spacing from x = -150 as the plant shop, but at y = 65.
				instItem.transform.localPosition=new Vector3((-150+100*(index-(page-1)*4)),65,5);
			
				instItem.transform.localScale = emptyStoreContainer.transform.localScale;
				ButtonBuyPlaceItem buttomBuyPlace=instItem.GetComponent<ButtonBuyPlaceItem>();
				storeContainerList.Add(instItem);
				XmlNodeList itemcontent=items.ChildNodes;	
				
				foreach(XmlNode content in itemcontent)
				{
										icount=icount+1;
										if(content.Name=="level"){						
												buttomBuyPlace.level=int.Parse(content.InnerXml);			
										}
											
										if(content.Name=="storeName"){						
												buttomBuyPlace.storeName=content.InnerXml;			
										}
										if(content.Name=="spriteName"){						
												buttomBuyPlace.spriteName=content.InnerXml;			
										}
										if(content.Name=="iconSpriteName"){						
												buttomBuyPlace.iconSpriteName=content.InnerXml;			
										}
										if(content.Name=="cashCost"){						
												buttomBuyPlace.cashCost=int.Parse(content.InnerXml);			
										}
										if(content.Name=="diamondCost"){						
												buttomBuyPlace.diamondCost=int.Parse(content.InnerXml);			
										}
										if(content.Name=="expOnPlace"){						
												buttomBuyPlace.expOnPlace=int.Parse(content.InnerXml);			
										}
										if(content.Name=="expOnHarvest"){						
												buttomBuyPlace.expOnHarvest=int.Parse(content.InnerXml);			
										}
										if(content.Name=="harvestItemName"){						
												buttomBuyPlace.harvestItemName=content.InnerXml;			
										}
										if(content.Name=="harvestItemVal"){						
												buttomBuyPlace.harvestItemVal=int.Parse(content.InnerXml);			
										}
										if(content.Name=="HoursToComplete"){						
												buttomBuyPlace.HoursToComplete=int.Parse(content.InnerXml);			
										}
										if(content.Name=="MinutesToComplete"){						
												buttomBuyPlace.MinutesToComplete=int.Parse(content.InnerXml);			
										}
										if(content.Name=="numberOfSprites"){						
												buttomBuyPlace.numberOfSprites=int.Parse(content.InnerXml);			
										}														
										
									
								}
			}
			index++;
		}
		
		// No child nodes read means the page was empty, so it retries with the previous page; 6
		// items and page 3 fall back to page 2, which shows items 4 and 5.
		if(icount<1)
		{
			GetShopItems(page-1);
		} 
			
	}
	
}
