/*
 * Builds one page of the plant shop from an XML asset by cloning a template container for each of
 * the four items on the requested page. Each clone's ButtonBuyPlaceItem is filled from the item's
 * child tags. This is the StoreManager implementation ShopListener uses for the plant tab, and it
 * falls back to the previous page when the requested one is empty.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;

[AddComponentMenu("GanjaFarm/Managers/Shoping Builder")]
public class PlantManager : StoreManager{
	public TextAsset shopItems;
	/// <summary>
	/// Template that each item clones; clones take its parent and scale.
	/// </summary>
	public GameObject emptyStoreContainer;
	public List<GameObject> storeContainerList = new List<GameObject>();
	
	public override void GetShopItems (int pageID)
	{
		GetPlantItems (pageID);
	}

	/// <summary>
	/// Destroys the current item objects; the list keeps the destroyed references until
	/// GetPlantItems replaces it.
	/// </summary>
	public override void RemoveAllShopItems ()
	{
		for (int i=0; i<storeContainerList.Count; i++) {
			DestroyObject (storeContainerList [i].gameObject);
		}
	}

	private void GetPlantItems (int pageId)
	{
		XmlDocument xml=new XmlDocument();
		xml.LoadXml(shopItems.text);
		int index=0;
		int page=pageId;
		int icount=0;
		currentPage=page;
		
		for (int i=0; i<storeContainerList.Count; i++) {
			DestroyObject (storeContainerList [i].gameObject);
		}
		storeContainerList = new List<GameObject>();
		
		XmlNodeList itemlist=xml.GetElementsByTagName("item");
		foreach(XmlNode items in itemlist)
		{
			// Page p covers item indices (p-1)*4 to p*4-1, e.g. page 2 shows items 4..7.
			if (index < page*4 && index >= (page-1)*4)
			{															
				GameObject instItem=(GameObject)Instantiate (emptyStoreContainer);
				instItem.transform.parent=emptyStoreContainer.transform.parent;
				// Slots sit 100 units apart from x = -150, giving -150, -50, 50 and 150.
				instItem.transform.localPosition = new Vector3 (-150 +100f*(index-(page-1)*4), 79, 5);
				instItem.transform.localScale = emptyStoreContainer.transform.localScale;
				ButtonBuyPlaceItem buttomBuyPlace=instItem.GetComponent<ButtonBuyPlaceItem>();
				storeContainerList.Add(instItem);
				XmlNodeList itemcontent=items.ChildNodes;	
				
				foreach(XmlNode content in itemcontent){
						// Counts child nodes of placed items only, so a page with no items leaves
						// icount at 0.
						icount=icount+1;
						// Numeric tags go through int.Parse, which throws FormatException on
						// non-integer text; unrecognised tags are ignored.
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
						if(content.Name=="MinutesToComplete")
						{						
								buttomBuyPlace.MinutesToComplete=int.Parse(content.InnerXml);			
						}
						if(content.Name=="numberOfSprites"){						
								buttomBuyPlace.numberOfSprites=int.Parse(content.InnerXml);			
						}
						
				}
				
			}
			index++;
		}
		
		// An empty page reloads the previous one: with 9 items, page 4 falls back to page 3, which
		// shows item 8, and currentPage ends up as the page actually shown.
		if(icount<1)
		{
			GetShopItems(page-1);
		} 
	}
}
