/*
 * Shows a slide-in panel that lets the player spend diamonds to finish a timed task at once, for
 * whichever target is set in the static fields: a tile, plane, machine, boat or tree, checked in
 * that order in both Update and DoSpeedUp. Update recomputes the diamond price every frame from
 * that target's remaining time and writes it to the label. OnClick checks the balance, then either
 * finishes the task through DoSpeedUp or, when confirmation is on, first shows a tap-again prompt.
 * OpenSkipContainer slides the panel in and CloseSkipContainer slides it out, and a close is
 * scheduled 6 seconds after opening, retargeting or prompting.
 */
using System;
using UnityEngine;

[AddComponentMenu("Studio Tools/SkipContainerController")]
public class SkipContainerController : MonoBehaviour
{
	/// <summary>
	/// Set in Start and returned by GetInstance; it holds the last instance to start.
	/// </summary>
	public static SkipContainerController skipContainerController;

	/// <summary>
	/// Static targets read by Update and DoSpeedUp. The first one that is non-null and not
	/// destroyed wins, using Unity's object truth test, in the order tile, plane, machine, boat,
	/// tree, so a target left set earlier in that chain takes precedence over later ones.
	/// </summary>
	public static TileController targetTile;

	public static TreeController treeController;

	public static MachineController machineController;

	public static BoatController boatController;

	public static PlaneControllerNew planeController;

	public static RSSController rssController;

	public static NewspaperController newsPaperController;

	public TweenScale diamondsTween;

	public GameObject container;

	public UILabel label;

	/// <summary>
	/// Price shown on the label and charged by DoSpeedUp. It is recomputed every frame in Update,
	/// so it matches the time left at the moment of the click.
	/// </summary>
	private int diamondsToComplete;

	/// <summary>
	/// When true, the next affordable click only shows the confirmation prompt;
	/// ShowConformationMessage clears it so the following click buys. CancelDoubleTapAction reloads
	/// it from DiamondsConfirmationSetting.
	/// </summary>
	private bool isDoubleClickActive;

	private void Start()
	{
		SkipContainerController.skipContainerController = this;
	}

	public static SkipContainerController GetInstance()
	{
		return SkipContainerController.skipContainerController;
	}

	private void Update()
	{
		if (SkipContainerController.targetTile)
		{
			// Up to 3600, the price is one diamond per started 300 of time left; past that, it is
			// 12 plus one per started 600 beyond 3600. For example, 900 gives 3, 3600 gives 12,
			// and 4000 gives 12 + ceil(400/600) = 13. The same rule is repeated for machines and
			// trees.
			if (SkipContainerController.targetTile.timeLeftToComplete > 3600L)
			{
				long extraSeconds = SkipContainerController.targetTile.timeLeftToComplete - 3600L;
				this.diamondsToComplete = Mathf.CeilToInt(12f);
				this.diamondsToComplete += Mathf.CeilToInt((float)extraSeconds / 600f);
			}
			else
			{
				this.diamondsToComplete = Mathf.CeilToInt((float)SkipContainerController.targetTile.timeLeftToComplete / 300f);
			}
			this.label.text = this.diamondsToComplete + " ";
		}
        else if(SkipContainerController.planeController) {
            // Planes and boats are priced from a TimeSpan at one diamond per started 5 minutes, so
            // 17 minutes gives ceil(3.4) = 4.
            this.diamondsToComplete = Mathf.CeilToInt((float)SkipContainerController.planeController.timeLeftToComplete.TotalMinutes / 5f);
            this.label.text = this.diamondsToComplete + " ";
        }
		else if (SkipContainerController.machineController)
		{
			if (SkipContainerController.machineController.timeLeftToComplete > 3600L)
			{
				long extraSeconds = SkipContainerController.machineController.timeLeftToComplete - 3600L;
				this.diamondsToComplete = Mathf.CeilToInt(12f);
				this.diamondsToComplete += Mathf.CeilToInt((float)extraSeconds / 600f);
			}
			else
			{
				this.diamondsToComplete = Mathf.CeilToInt((float)SkipContainerController.machineController.timeLeftToComplete / 300f);
			}
			this.label.text = this.diamondsToComplete + " ";
		}
		else if (SkipContainerController.boatController)
		{
			this.diamondsToComplete = Mathf.CeilToInt((float)SkipContainerController.boatController.timeLeftToComplete.TotalMinutes / 5f);
			this.label.text = this.diamondsToComplete + " ";
		}
		else if (SkipContainerController.treeController)
		{
			if (SkipContainerController.treeController.timeLeftToComplete > 3600L)
			{
				long extraSeconds = SkipContainerController.treeController.timeLeftToComplete - 3600L;
				this.diamondsToComplete = Mathf.CeilToInt(12f);
				this.diamondsToComplete += Mathf.CeilToInt((float)extraSeconds / 600f);
			}
			else
			{
				this.diamondsToComplete = Mathf.CeilToInt((float)SkipContainerController.treeController.timeLeftToComplete / 300f);
			}
			this.label.text = this.diamondsToComplete + " ";
		}
	}

	public void OnClick()
	{
		PinchController.IsCancelClick = true;
		// Diamonds > price - 1 is the integer form of Diamonds >= price, so a balance exactly
		// equal to the price is enough.
		if (GameStateManager.Instance().User.Diamonds > this.diamondsToComplete - 1)
		{
			if (!this.isDoubleClickActive)
			{
				this.DoSpeedUp();
			}
			else
			{
				this.ShowConformationMessage();
				// Restarts the 6-second auto-close so the player has the full window for the
				// confirming tap; CancelInvoke drops the close already pending.
				base.CancelInvoke("CloseSkipContainer");
				base.InvokeRepeating("CloseSkipContainer", 6f, (float)0);
			}
		}
		else
		{
			// Without enough diamonds, the purchase screen opens and nothing is charged.
			GameController.OpenPurchasementScreen();
		}
	}

	private void ShowConformationMessage()
	{
		// Places the shared prompt label slightly left of and above this button.
		this.DisplayOnScreenMessage("Tap Again To Confirm", base.transform.position.x - 0.2f, base.transform.position.y + 0.1f);
		this.PlayDiamondScaleAnim(true);
		this.isDoubleClickActive = false;
	}

	private void PlayDiamondScaleAnim(bool val)
	{
		this.diamondsTween.enabled = true;
	}

	private void DoSpeedUp()
	{
		// Charges the price computed in the last Update before the target is changed, so the
		// amount matches what the label showed.
		GameController.AddData("diamonds", -this.diamondsToComplete);
		AudioBox.PlayAudio("speedup");
		if (SkipContainerController.targetTile)
		{
			// Zeroing the start time lets the tile count as grown. The following calls re-check
			// harvest readiness, refresh the sprite, save, restore the tile indication and ask
			// AvailableTiles about the next tile. This branch leaves the panel open, unlike the
			// others.
			SkipContainerController.targetTile.tileModel.startTime = 0L;
			SkipContainerController.targetTile.checkIfReadyToHarvest();
			SkipContainerController.targetTile.changeSprite();
			SkipContainerController.targetTile.SaveOnPlantSpeedUp();
			SkipContainerController.targetTile.RevertTileIndication();
			AvailableTiles.getInstance().CheckNextTile(SkipContainerController.targetTile.tileName);
		}
		else if(SkipContainerController.planeController) {
            // Planes and boats are finished by passing the current server time to SetRepairingTime
            // with true.
            SkipContainerController.planeController.SetRepairingTime(GFUtil.GetServerTime(), true);
            this.CloseSkipContainer();
        }
		else if (SkipContainerController.machineController)
		{
			// Clears the unlocking flags on the machine and globally, sets state -99 and a zero
			// completion time on the model, then saves.
			SkipContainerController.machineController.isMachineInUnlockingState = false;
			GameController.IsMachineUnlockOrUpgrade = false;
			SkipContainerController.machineController.GetMachineModel().MachineState = -99;
			SkipContainerController.machineController.GetMachineModel().TimeCompleted = 0L;
			SkipContainerController.machineController.SaveMachineData();
			this.CloseSkipContainer();
		}
		else if (SkipContainerController.boatController)
		{
			SkipContainerController.boatController.SetRepairingTime(GFUtil.GetServerTime(), true);
			this.CloseSkipContainer();
		}
		else if (SkipContainerController.treeController)
		{
			SkipContainerController.treeController.SpeedUpTreeProduction();
			this.CloseSkipContainer();
		}
	}

	private void CancelDoubleTapAction()
	{
		// Stops the diamond pulse and rearms confirmation from the stored setting, so each open or
		// retarget starts a new two-tap cycle when the setting is on.
		this.diamondsTween.enabled = false;
		this.isDoubleClickActive = DiamondsConfirmationSetting.GetDiamondConfirmation();
	}

	public void OpenSkipContainer()
	{
		this.isDoubleClickActive = DiamondsConfirmationSetting.GetDiamondConfirmation();
		this.CancelDoubleTapAction();
		// Removes any iTween on this object before the LeanTween slide to local x -10;
		// CloseSkipContainer slides the panel back to 140.
		UnityEngine.Object.Destroy(base.GetComponent<iTween>());
		LeanTween.moveLocalX(this.container, -10f, 0.5f);
		base.CancelInvoke("CloseSkipContainer");
		// Auto-close after 6 seconds, replacing any close already pending.
		base.InvokeRepeating("CloseSkipContainer", 6f, (float)0);
	}

	public void ShowNextTileOption(TileController tileController)
	{
		this.CancelDoubleTapAction();
		// Switching the tile changes the price on the next Update; the panel position is not
		// touched here.
		SkipContainerController.targetTile = tileController;
		base.CancelInvoke("CloseSkipContainer");
		base.InvokeRepeating("CloseSkipContainer", 6f, (float)0);
	}

	public void CloseSkipContainer()
	{
		this.CancelDoubleTapAction();
		LeanTween.moveLocalX(this.container, 140f, 0.5f);
	}

	private void DisplayOnScreenMessage(string message, float x, float y)
	{
		// Needs an active object named "Label DoubleTap" that carries UILabel and
		// OnScreenMessageController; GameObject.Find returns null otherwise, and the next lines
		// then throw.
		GameObject gameObject = GameObject.Find("Label DoubleTap");
		UILabel messageLabel = gameObject.GetComponent<UILabel>();
		OnScreenMessageController messageController = gameObject.GetComponent<OnScreenMessageController>();
		gameObject.transform.position = new Vector3(x, y, 0f);
		messageLabel.text = message;
		messageController.MakeActive();
	}
}
