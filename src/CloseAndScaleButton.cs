/*
 * Opening and closing behaviour shared by popups. Start plays the opening scale-in and registers
 * with the back-button listener; OnDestroy unregisters it. Close clears the global states chosen
 * in the Deactivate flags, may charge a pending diamond cost, shrinks scaleTarget, re-enables grid
 * touches and destroys destroyTarget once the shrink has finished.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Robin Hale/CloseAndScaleButton")]

public class CloseAndScaleButton : MonoBehaviour 
{
	public GameObject scaleTarget;
	public GameObject destroyTarget;
	
	/// <summary>
	/// Base animation time in seconds: the opening lasts five times this value and the closing
	/// lasts exactly this value.
	/// </summary>
	public float duration;
	/// <summary>
	/// Time actually used by Close. It is 0 when animations are off, so the popup is destroyed at
	/// once.
	/// </summary>
	private float passDuration;
	
	public Deactivate deactivate;

	/// <summary>
	/// When false, the popup is never added to BackButtonListener.
	/// </summary>
	public bool canCloseFromEscape = true;
	
	void Start () 
	{
		Open ();		
		if (BackButtonListener.Instance != null && canCloseFromEscape) 
		{
			BackButtonListener.Instance.Add(this);
		}
	}
	
	//Called when the popup opens
	public void Open()
	{
		if (GameController.Settings.animations == true)
		{
			if (scaleTarget != null)
			{
				// If scaleTarget is null, passDuration is not updated and keeps its previous
				// value, which is 0 on the first Open.
				passDuration = duration;
				
				Hashtable ScaleArguments = new Hashtable ();
				ScaleArguments.Add("x", 0.01f);
				ScaleArguments.Add("y", 0.01f);
				ScaleArguments.Add("z", 0.01f);
				// Scales from 0.01 up to the current scale after a 0.1 s delay; for example,
				// duration 0.2 gives a 1 s elastic opening.
				ScaleArguments.Add("time", passDuration*5);
				ScaleArguments.Add("delay", 0.1f );
				ScaleArguments.Add("easetype", "easeOutElastic");
				
				iTween.ScaleFrom(scaleTarget, ScaleArguments);
			}
		}
		else
		{
			passDuration = 0;
		}
	}
	
	/// <summary>
	/// Restores full scale, for example after an interrupted opening tween.
	/// </summary>
	public void ZoomInComplete()
	{
		scaleTarget.transform.localScale = Vector3.one;
	}
	
	//Called when the close button gets clicked
	void OnClick()
	{
		GameController.Machine.open=false;
		print("closed");
		// Each click on the close button sets the "paidXP" preference to 1 before closing.
		PlayerPrefs.SetInt("paidXP",1);

		Close();

	}
	
	public void Close()
	{
		if(deactivate.popup)
		{
			GameController.GlobalLabels.Popup.active = false;
		}
		
		if(deactivate.machine)
		{	
			GameController.Machine.open = false;
			AudioBox.StopAudio("MachineWorking");

		}

		// Closing while a machine is being dragged from the store deletes that machine.
		if (GameController.Machine.isDragFromStore)
		{
			GameController.Machine.isDragFromStore = false;
			GameController.Machine.Current.targetMachineControllerForBuying.DeleteMachine();
		}

		if (deactivate.inventory)
		{
			GameController.TilePlacing.Store.inventoryOpen = false;
		}

		// Diamond charge: with cost 12 and 10 diamonds, the purchase screen opens and isPaid
		// becomes false. With 12 or more diamonds, 12 are deducted and isPaid becomes true.
		if (deactivate.completeForDiamonds)
		{
			if (GameController.CompleteForDiamonds.cost <= GameStateManager.Instance().User.Diamonds)
			{
				GameController.AddData("diamonds", -GameController.CompleteForDiamonds.cost);
				GameController.CompleteForDiamonds.isPaid = true;
			}
			else
			{
				GameController.OpenPurchasementScreen();
				GameController.CompleteForDiamonds.isPaid = false;
			}
		}
		
		if (scaleTarget != null)
		{
			Hashtable ScaleArguments = new Hashtable ();
			ScaleArguments.Add("x", 0.01f);
			ScaleArguments.Add("y", 0.01f);
			ScaleArguments.Add("z", 0.01f);
			ScaleArguments.Add("time", passDuration);
			ScaleArguments.Add("easetype", "easeOutSine");
			// Shrinks to 0.01 over passDuration, matching the delayed Destroy below.
			LeanTween.scale(scaleTarget, new Vector3(0.01f, 0.01f, 0.01f), passDuration).setEase(LeanTweenType.easeOutSine);
		}
		
		if(GameController.GridMovement != null)
		{
			GameController.GridMovement.EnableTouchesCount();
		}
		
		// The destroy is delayed by passDuration so the shrink tween can finish first.
		Destroy (destroyTarget, passDuration);
	}

	
	/// <summary>
	/// Pairs with the registration in Start so the back-button listener does not keep a reference
	/// to a destroyed popup.
	/// </summary>
	void OnDestroy()
	{
		if( BackButtonListener.Instance != null )
		{
			BackButtonListener.Instance.Remove( this );
		}
	}

	/// <summary>
	/// Inspector flags that choose which global states Close resets.
	/// </summary>
	[System.Serializable]
	public class Deactivate{
		public bool popup;
		public bool machine;
		public bool inventory;
		public bool completeForDiamonds;
	}
}
