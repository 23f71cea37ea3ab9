/*
 * Blocks grid touches every frame while enabled and restores them when disabled; a click opens the
 * inventory and removes the storage-upgrade popup.
 */
using UnityEngine;

public class StoragePopupButton : MonoBehaviour
{
    void OnDisable(){
        GameController.GridMovement.EnableTouches();
    }

    void Start(){
    }

    void Update(){
        GameController.GridMovement.DisableTouches();
    }

	void OnClick()
	{
        GameController.OpenInventory();
        Destroy(GameObject.Find("UI - StorageUpgrade") , 0.2f);
	}
}
