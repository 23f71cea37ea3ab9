/*
 * Drives one production slot on the machine screen. Each frame it reads two parallel per-slot
 * arrays of the target machine controller: machine.Slots holds the item name and amount, and
 * machineSlots holds the icon and seconds left. From these it shows the icon with either a
 * countdown or "Done", and a pulse once the slot is finished. A tap either collects a finished
 * item into storage or spends diamonds to finish it at once, optionally behind a tap-again
 * confirmation. Both actions rewrite slot fields and then save through the target controller.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Machine Slot")]
public class MachineSlotController : MonoBehaviour
{
	private MachineScreenController machineScreenController;

	public UISprite sprite;

	public UILabel label;

	public UILocalize localize;

	/// <summary>
	/// Index into both slot arrays of the target machine, and also compared with the machine rank
	/// to decide whether this slot is shown.
	/// </summary>
	public int slotId;

	public bool done;

	public bool empty;

	private UISprite skipbutton;

	private bool isAnimationAdded;

	private bool isZoomAnimationAdded;

	private bool isFirstClick;

	private void Start()
	{
		this.machineScreenController = GameObject.Find("UI - Machine").GetComponent<MachineScreenController>();
		this.skipbutton = BabySitter.FindChild(base.gameObject, "Button Skip").GetComponent<UISprite>();
		// Slots above rank + 1 are hidden. At rank 1, slotId 3 gives 1 <= 1 and is deactivated,
		// while slotId 2 gives 1 <= 0 and stays visible.
		if (GameController.Machine.Current.targetMachineController.spriteData.currentRank <= this.slotId - 2)
		{
			BabySitter.DeActivateChildren(base.gameObject);
		}
	}

	private void Update()
	{
		// The skip button shows whenever the model slot holds an item, finished or not.
		if (this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemName.Length > 0)
		{
			this.skipbutton.alpha = 1f;
		}
		else
		{
			this.skipbutton.alpha = 0f;
		}
		// An empty icon name marks the slot empty and blanks both the sprite and the label.
		if (this.machineScreenController.targetMachineController.machineSlots[this.slotId].iconName == string.Empty)
		{
			this.sprite.alpha = 0f;
			this.label.text = string.Empty;
			this.empty = true;
		}
		else
		{
			this.sprite.alpha = 1f;
			this.sprite.spriteName = this.machineScreenController.targetMachineController.machineSlots[this.slotId].iconName;
			this.sprite.MakePixelPerfect();
			// Under two seconds left counts as finished, so the slot shows "Done" and starts its
			// pulse. isAnimationAdded keeps the tween from being started again on every frame.
			if (this.machineScreenController.targetMachineController.machineSlots[this.slotId].secondsLeft < 2 && this.machineScreenController.targetMachineController.machineSlots[this.slotId].iconName.Length > 0)
			{
				this.label.text = Localization.Get("Done");
				this.done = true;
				if (!this.isAnimationAdded)
				{
					this.AddPopupAnimation(true, this.sprite.gameObject);
				}
			}
			else if (this.machineScreenController.targetMachineController.machineSlots[this.slotId].secondsLeft > 0)
			{
				this.label.text = GFUtil.getFormattedTime(this.machineScreenController.targetMachineController.machineSlots[this.slotId].secondsLeft);
				this.done = false;
				// A slot that is counting down again stops any running pulse.
				if (this.isAnimationAdded)
				{
					this.AddPopupAnimation(false, this.sprite.gameObject);
				}
			}
			else
			{
				this.label.text = Localization.Get("Done");
			}
			this.empty = false;
		}
	}

	/// <summary>
	/// Ping-pongs the scale of the sprite's parent to 0.65 over 0.9 seconds. Removing the pulse
	/// cancels all tweens on that parent but does not restore its scale.
	/// </summary>
	private void AddPopupAnimation(bool isAdd, GameObject obj)
	{
		if (isAdd)
		{
			if (!this.isAnimationAdded)
			{
				this.isAnimationAdded = true;
				LeanTween.scale(obj.transform.parent.gameObject, new Vector3(0.65f, 0.65f, 0f), 0.9f).setEase(LeanTweenType.linear).setLoopPingPong();
			}
		}
		else
		{
			if (this.isAnimationAdded)
			{
				LeanTween.cancel(obj.transform.parent.gameObject);
			}
			this.isAnimationAdded = false;
		}
	}

	/// <summary>
	/// Runs the same loop at 1.2 scale on the parent of obj. Callers pass the sprite's parent, so
	/// the tween lands one level higher. Removing it also resets that object's scale to one, so
	/// cancelling mid-loop leaves no enlarged slot.
	/// </summary>
	private void AddZoomInOutAnimation(bool isAdd, GameObject obj)
	{
		if (isAdd)
		{
			if (!this.isZoomAnimationAdded)
			{
				this.isZoomAnimationAdded = true;
				LeanTween.scale(obj.transform.parent.gameObject, new Vector3(1.2f, 1.2f, 0f), 0.9f).setEase(LeanTweenType.linear).setLoopPingPong();
			}
		}
		else
		{
			if (this.isZoomAnimationAdded)
			{
				LeanTween.cancel(obj.transform.parent.gameObject);
			}
			obj.transform.parent.gameObject.transform.localScale = Vector3.one;
			this.isZoomAnimationAdded = false;
		}
	}

	public void OnClick()
	{
		if (this.done)
		{
			Debug.Log(string.Concat(new object[]
			{
				"MACHINE SLOT CONTROLLER: done item taking: ",
				this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemAmount,
				" of ",
				this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemName,
				".\n"
			}));
			AudioBox.PlayAudio("pop");
			// Without room for the whole amount, the tap ends here after the sound, and the slot
			// stays done for a later tap.
			if (!GFUtil.isStorageAvailable(this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemAmount))
			{
				return;
			}
			// An amount below 1 is raised to 1, so each collect adds at least one item.
			if (this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemAmount < 1)
			{
				Debug.LogError("IT SHOULD NOT HAPPED");
				this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemAmount = 1;
			}
			GameController.AddData(this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemName, this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemAmount);
			// Clearing the name and both icon names makes Update treat the slot as empty from the
			// next frame. The save comes after the clearing so the stored data matches what is
			// shown.
			this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemAmount = 0;
			this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemName = string.Empty;
			this.machineScreenController.targetMachineController.machineSlots[this.slotId].iconName = string.Empty;
			this.machineScreenController.targetMachineController.machine.Slots[this.slotId].iconName = string.Empty;
			this.SaveMachine();
			this.done = false;
			if (this.isAnimationAdded)
			{
				this.AddPopupAnimation(false, this.sprite.gameObject);
			}
		}
		else if (this.machineScreenController.targetMachineController.machine.Slots[this.slotId].itemName.Length > 0)
		{
			// Integer division charges one diamond per full ten minutes, plus one. For example,
			// 1250 seconds gives 1250/60 = 20, then 20/10 = 2, for a cost of 3. Anything under 600
			// seconds costs 1.
			int diamondsCost = Mathf.RoundToInt((float)(this.machineScreenController.targetMachineController.machineSlots[this.slotId].secondsLeft / 60 / 10 + 1));
			AudioBox.PlayAudio("speedup");
		    bool confirmationStatus = DiamondsConfirmationSetting.GetDiamondConfirmation();
		    // With confirmation on, the first tap only enlarges the slot and shows a hint. A
		    // second tap within 3 seconds goes on to the purchase; otherwise
		    // CancelDoubleClickAction resets the state.
		    if (confirmationStatus && !isFirstClick)
		    {
		        AddZoomInOutAnimation(true, this.sprite.transform.parent.gameObject);
		        isFirstClick = true;
                GFUtil.ShowTextAnimationAtDialogCamera(gameObject.transform.position, "Tap Again To Confirm!", this.transform, false);
		        Invoke("CancelDoubleClickAction", 3f);
		    }
		    else
		    {
		        CancelInvoke("CancelDoubleClickAction");
		        isFirstClick = false;
                AddZoomInOutAnimation(false, this.sprite.transform.parent.gameObject);
		        // Same as Diamonds >= diamondsCost.
		        if (GameStateManager.Instance().User.Diamonds > diamondsCost - 1)
		        {
		            GameController.AddData("diamonds", -diamondsCost);
		            // Setting both completion times to the server's current time, and secondsLeft
		            // to zero, makes the next Update read the slot as done. The pulse starts right
		            // away.
		            this.machineScreenController.targetMachineController.GetMachineModel().Slots[this.slotId].timeComplete =
		                GFUtil.getServerTimeInSeconds();
		            this.machineScreenController.targetMachineController.GetMachineModel().Slots[this.slotId].timeTocomplete =
		                GFUtil.getServerTimeInSeconds();
		            this.machineScreenController.targetMachineController.machineSlots[this.slotId].secondsLeft = 0;
		            this.SaveMachine();
		            if (!this.isAnimationAdded)
		            {
		                this.AddPopupAnimation(true, this.sprite.gameObject);
		            }
		        }
		        else
		        {
		            // With too few diamonds the purchase screen opens, and the slot is left
		            // unchanged.
		            GameController.OpenPurchasementScreen();
		        }
		    }
		}
	}

    /// <summary>
    /// Runs 3 seconds after an unconfirmed first tap and undoes its zoom, so the next tap asks for
    /// confirmation again.
    /// </summary>
    void CancelDoubleClickAction()
    {
        AddZoomInOutAnimation(false, this.sprite.transform.parent.gameObject);
        isFirstClick = false;
    }

	private void SaveMachine()
	{
		this.machineScreenController.targetMachineController.SaveMachineData();
	}
}
