/*
 * Keeps the last-awakened loader in a static field and, on request, calls DisplayField on every
 * FieldUnlockingController beneath its transform.
 */
using UnityEngine;

public class UnlockedFieldLoader : MonoBehaviour {

	static UnlockedFieldLoader loader;
	
	void Awake () {
		loader = this;
	}
		
	public static UnlockedFieldLoader Instance{
		get{return loader;}
	}
	
	public void loadUnlockedFields(){
		FieldUnlockingController[]fieldUnlockingControllerArray=transform.GetComponentsInChildren<FieldUnlockingController>();
		if(fieldUnlockingControllerArray!=null){
			foreach(FieldUnlockingController fUC in fieldUnlockingControllerArray){
				fUC.DisplayField();
			}
		}
	}
}
