/*
 * On click, opens the barn upgrade dialog unless the user's stash state is 30. It also registers a
 * callback that runs when the dialog reports the upgrade done: the callback applies the loaded
 * level's limit and sprite to BarnData and refreshes the storage and inventory views.
 */
using UnityEngine;
using CommonDialogsNs;

public class ButtonUpgradeStorage : MonoBehaviour
{
	BarnUpgradeScreenController barnUpgradeScreenController;
	[SerializeField]
	private BarnStorageUpdateView barnStorageUpgradeView;

	private void OnClick ()
	{
				int currentStorageLevel = GameStateManager.Instance ().User.stashState;
				if (currentStorageLevel == 30) { 
						GameController.PopupMessage (Localization.Get ("Max Level Reached"), Localization.Get ("You already achieved maximum level."), Localization.Get ("Okay"));
						return;
				} else {
						barnUpgradeScreenController = new BarnUpgradeScreenController ();
						// The callback uses the controller created just above, so each click
						// replaces the data that the callback will apply.
						CommonDialogs.onUpgradeDone = IncreaseStorageLimit;

						GameController.OpenBarnUpgradeScreen (barnUpgradeScreenController.GetDialogParamters ());
		}
	}

	public void IncreaseStorageLimit ()
	{
		if (barnUpgradeScreenController != null) {		
			BarnData.UpdateBarnStorage (barnUpgradeScreenController.upgradeData.limit, barnUpgradeScreenController.upgradeData.sprite);
			barnStorageUpgradeView.RefreshStorageLimit ();
			// The barn image refresh and the inventory close both happen only if an object tagged
			// Inventory is found.
			GameObject go = GameObject.FindGameObjectWithTag ("Inventory");
			if (go != null) {
					go.GetComponent<ButtonOpenInventory> ().RefreshBarnImage ();
					CloseInventory ();
			} else {
					Debug.LogWarning ("Storage tag is not set");		
			}
		}
	}

		private void CloseInventory ()
		{
				if (barnStorageUpgradeView != null)
						barnStorageUpgradeView.CloseInventory ();
		}
}
