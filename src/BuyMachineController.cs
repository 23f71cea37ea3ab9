/*
 * Fills a purchase dialog's title, description and price labels once on Start. The case is chosen
 * from GameController.ClearScreen flags in a fixed order: field (a locked field or a grass patch),
 * then plane, then boat, otherwise the machine selected for buying.
 */
using UnityEngine;

[AddComponentMenu("Jordan Vale/BuyMachineController")]
public class BuyMachineController : MonoBehaviour
{
    public UILabel buyDiscription;
	public UILabel BuyButton;
	public UILabel titleText;

	void Start()
	{

		// isField is tested first, so it wins if other flags are also set.
		if (GameController.ClearScreen.isField) 
		{
			if (!GameController.ClearScreen.isGrassPatch) 
			{
				buyDiscription.text = 	Localization.Get("Unlock this field for") + " " +
				                      GameController.ClearScreen.fieldUnlockingController.FieldModel.UnlockingPrice + ".";
				titleText.text = Localization.Get("Unlock field");

			} 
			else 
			{
				buyDiscription.text = 	Localization.Get("Clean this grass patch for") + " " +
				                      GameController.ClearScreen.fieldUnlockingController.FieldModel.UnlockingPrice + ".";
				titleText.text = Localization.Get("Clean Patch");
			}
           // Field and grass-patch cases both show the field model's unlocking price on the
           // button, the same number used in the description.
           BuyButton.text = GameController.ClearScreen.fieldUnlockingController.FieldModel.UnlockingPrice.ToString();
		}else if(GameController.ClearScreen.isPlane)
		{


			buyDiscription.text = "Repair the Plane";
			BuyButton.text = GameController.Machine.Current.targetPlaneControllerForBuying.GetUnlockingCashCost().ToString();
			titleText.text = "Plane";
		}
		else if(GameController.ClearScreen.isBoat)
		{
			buyDiscription.text = "Repair the Boat. ";
			BuyButton.text = GameController.Machine.Current.targetBoatControllerForBuying.UnlockingCashCost.ToString();
			titleText.text = "Boat";
		}
		else 
		{
			// Any case not flagged as field, plane or boat lands here and reads the machine
			// target, so that target must be set before the dialog starts.
			buyDiscription.text = Localization.Get("Repair the")+ " " + Localization.Get(GameController.Machine.Current.targetMachineControllerForBuying.spriteData.machineName) + ".";
			BuyButton.text = GameController.Machine.Current.targetMachineControllerForBuying.machineLocal.CashCost.ToString();
			titleText.text = Localization.Get (GameController.Machine.Current.targetMachineControllerForBuying.spriteData.machineName) ;
		}

        }


	}
