using System.Collections;
using UnityEngine;


[AddComponentMenu("GanjaFarm/Controllers/Inventory")]
public class InventoryController : MonoBehaviour {
	public GameObject inventoryContainer;
	// Use this for initialization
	void Start () {
		// animation on opening inventory
		Hashtable arg = new Hashtable();
		// Slides in from local x 800 to its placed position.
		arg.Add("x", 800f);
		arg.Add("y", 0f);
		arg.Add("z", 0f);
		arg.Add("time", 0.2f);
		arg.Add("delay", 0.1f);
		arg.Add("easetype", "easeOutSine");
		arg.Add("islocal", true);
		iTween.MoveFrom(inventoryContainer, arg);
	}

	public void CloseInventory(){
		//inventoryContainer corresponds to panel which contains inventory 
		
		Hashtable arg = new Hashtable();
		arg.Add("x", 800f);
		arg.Add("y", 0f);
		arg.Add("z", 0f);
		arg.Add("time", 0.2f);
		arg.Add("easetype", "easeOutSine");
		arg.Add("islocal", true);

        // The 0.2 s slide outlasts the 0.1 s destroy delay below, so the object is gone before it
        // finishes.
        LeanTween.moveLocal(inventoryContainer, new Vector3(800f, 0f, 0f), 0.2f).setEase(LeanTweenType.easeOutSine);
		
		//destoy inventory after animation
		Destroy(this.gameObject, .1f);
		
		//set inventory flag to false
		GameController.TilePlacing.Store.inventoryOpen = false;
		
		//reenable the touches
		GameController.GridMovement.EnableTouches();
	}
}
