/*
 * Base for shop tabs that build and clear item pages.
 */
using UnityEngine;

public abstract class StoreManager : MonoBehaviour 
{
	public int currentPage;
	
	public abstract void GetShopItems (int pageNo);
	
	public abstract void RemoveAllShopItems ();

}
