/*
 * Toggles the item store: closes it through its StoreController when it is open, otherwise opens
 * it, marked as not opened from a tile.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Open Store")]
public class ButtonOpenStore : MonoBehaviour
{
    private void OnClick()
    {
        AudioBox.PlayAudio("tap");

        if (GameController.TilePlacing.Store.open == true)
        {
            // If no object named "UI - Item Store" exists, the click does nothing.
            UnityEngine.GameObject obj = UnityEngine.GameObject.Find("UI - Item Store");
            if (obj != null)
            {
                StoreController storeController = obj.GetComponent<StoreController>();
                storeController.CloseStoreFromButton();
            }
        }
        else
        {
            GameController.TilePlacing.Store.isFromTile = false;
            GameController.OpenStore();
        }
    }
}
