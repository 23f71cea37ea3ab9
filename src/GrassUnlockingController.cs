/*
 * Handles a click on a grass patch. Below the unlock level of field "Clear_Grass2", it shows a
 * floating message at the patch's position. Otherwise it hands the matching field controller to
 * the clear screen and shows the unlocking prefab.
 */
using UnityEngine;

public class GrassUnlockingController : MonoBehaviour {
	
	private string field_Name = "Clear_Grass2";
    void OnClick()
    {
        string message = "New Land will unlock at level "+ GetGassUnlockLevel ()+"!";
        
        // For example, with unlock level 5 and player level 4 the message reads "New Land will
        // unlock at level 5!". At level 5 or above the unlock path runs instead.
        if (GameStateManager.Instance().User.Level < (GetGassUnlockLevel()))
        {
            GameController.DisplayOnScreenMessage(message, transform.position.x, transform.position.y);
        }
        else
        {
            // The prefab's tick unlocks ClearScreen's target: the patch's own field.
            foreach (FieldUnlockingController field in UnlockedFieldLoader.Instance.GetComponentsInChildren<FieldUnlockingController>())
                if (field.fieldContainerTarget.name == field_Name) GameController.ClearScreen.fieldUnlockingController = field;
            GFUtil.ShowFieldUnlockingPrefab(field_Name);
        }
    }

    private int GetGassUnlockLevel()
    {
        return FieldsManger.GetLevel(field_Name);
    }

}
