/*
 * Drives the plane order screen: six note views mirror the six orders held by PlaneOrderManager.
 * The item panel shows the products of the selected note, or a countdown while that order is in
 * its discard wait. Buttons report their choice through the name of the GameObject passed in,
 * parsed as an index, and selectedNoteIndx carries the chosen note between handlers. Delivering
 * takes rewards and stash items before the slot is regenerated; discarding regenerates it with a
 * wait; paying diamonds clears the wait. Each of these then redraws the note and the panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CommonDialogsNs;

public class PlaneOrderView : MonoBehaviour {

    /// <summary>
    /// Inspector-filled widgets for one note; child 0 of note is scaled to zero while the order
    /// waits and back to 0.9 once it is usable.
    /// </summary>
    [System.Serializable]
    public class NoteView
    {
        public GameObject note;
        public UILabel earnedCoins;
        public UILabel earnedExp;
        public UISprite tickMark;
        public UISprite timerSprite;
    }

    /// <summary>
    /// Widgets for one product slot in the item panel, filled in product order by RefreshItems.
    /// </summary>
    [System.Serializable]
    public class ItemView
    {
        public GameObject item;
        public UILabel quantity;
        public UISprite itemImage;
        public UISprite tickMark;
    }

    [HideInInspector]
    public PlaneControllerNew planeController;

    [SerializeField]
    private NoteView[] notesVeiw;

    [SerializeField]
    private ItemView[] itemsView;

    [SerializeField]
    UILabel item_customerName;

    [SerializeField]
    UILabel item_earnedCoins;

    [SerializeField]
    UILabel item_earnedExp;

    [SerializeField]
    UILabel discardTimer;

    [SerializeField]
    UILabel itemDescriptionLabel;

    [SerializeField]
    GameObject descriptionGameobject;

    [SerializeField]
    GameObject itemsGameobject;

    [SerializeField]
    GameObject timerGameobject;

    [SerializeField]
    GameObject planeButton;

    [SerializeField]
    GameObject discardButton;

    [SerializeField]
    CloseAndScaleButton closeAndScaleButton;

    /// <summary>
    /// Seconds left in the panel countdown, decremented once per SetRemainingTimeText tick.
    /// </summary>
    private long remaingTimeInSeconds;
    /// <summary>
    /// Set by AssignRewardsAndSubstartItems and then handed to the plane controller on departure.
    /// </summary>
    private int coinsReward;
    private int expReward;
    /// <summary>
    /// Delay in seconds before the next deduction animation. It grows by 0.8 per animation and is
    /// never reset, so later deliveries from the same view start further out.
    /// </summary>
    float tra = 1f;

    /// <summary>
    /// Index of the selected note; stays -1 until PopulatePlaneOrders makes the first selection.
    /// </summary>
    int selectedNoteIndx = -1;
	void Start () 
    {
        // Grid touches stay disabled while this screen is open; OnApplicationPause turns them back
        // on when the app resumes.
        GameController.GridMovement.DisableTouchesCount();
        PopulatePlaneOrders();
	}

    private void PopulatePlaneOrders()
    {
        List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
        // A non-empty list is assumed to hold at least six orders, one for each note view.
        if (orderList != null && orderList.Count > 0)
        {
            for (int i = 0; i < 6; i++)
            {
                PlaneOrderModel orderModel = orderList[i];
                NoteView noteView = notesVeiw[i];
                if (noteView != null && orderModel != null)
                {
                    UpdateNoteView(noteView, orderModel);
                }
            }
        }

        // Selects note 0 the same way the buttons do, through a GameObject whose name is the
        // index.
        GameObject go = new GameObject("0");
        OnNoteSelection(go);
    }

    private void UpdateNoteView(NoteView noteView,PlaneOrderModel orderModel)
    {
        if (noteView != null && orderModel != null)
        {
            long dtime = GFUtil.getRemainingTime(Convert.ToInt64(orderModel.discardTimeSetAt), Convert.ToInt64(orderModel.remainingDiscardTime));
            // A positive remaining time means the order is still waiting: its note content is
            // hidden and a PlaneNoteInvoke is attached with that time.
            if (dtime > 0)
            {
                noteView.timerSprite.enabled = true;
                noteView.note.transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
                AddInvokeScript(noteView.note, dtime);
            }
            else
            {
                noteView.earnedCoins.text = orderModel.coinsEarn + "";
                noteView.earnedExp.text = orderModel.expEarn + "";
                // isComplete is set here from the current stash counts, and PlaneButtonOnClick
                // relies on it, so it reflects the stash as of this note's last redraw.
                if (IsAllItemsAvailable(orderModel))
                {
                    noteView.tickMark.enabled = true;
                    orderModel.isComplete = true;
                }
                else
                {
                    noteView.tickMark.enabled = false;
                    orderModel.isComplete = false;
                }
                noteView.timerSprite.enabled = false;
                iTween.ScaleTo(noteView.note.transform.GetChild(0).gameObject, new Vector3(0.9f, 0.9f, 1f), 1.0f);
            }
        }
    }

    public void OnNoteSelection(GameObject selectedOrderIndex)
    {
        AudioBox.PlayAudio("tap");
        // The index comes from the GameObject name, so notes must be named 0 to 5; a non-numeric
        // name throws in Convert.ToInt32.
        int index = Convert.ToInt32(selectedOrderIndex.name);
        selectedNoteIndx = index;
        if (index >= 0 && index <= 5)
        {
            List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
            PlaneOrderModel orderModel = orderList[index];
            if (orderModel != null)
            {
                // Hides every item slot first, so slots past the new order's product count stay
                // hidden.
                HideItems();

                long dtime = GetDiscardTime(orderModel);
                // Stops any countdown left from the previous note, so only one repeating invoke
                // updates the shared timer label.
                CancelInvoke("SetRemainingTimeText");
                if (dtime > 0)
                {
                    EnableTimerGameobject(true);
                    ShowRemainingTime(dtime);
                }
                else
                {
                    EnableTimerGameobject(false);
                    RefreshItems(orderModel);
                }
            }
        }
        // An unfinished tween is removed and the rotation reset first, so repeated taps restart
        // the wobble from zero instead of stacking.
        iTween itween = notesVeiw[selectedNoteIndx].note.GetComponent<iTween>();
        if (itween != null)
        {
            notesVeiw[selectedNoteIndx].note.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,0));
            DestroyImmediate(itween);
        }
        iTween.PunchRotation(notesVeiw[selectedNoteIndx].note, new Vector3(0f, 0f, 25f), 1f);
    }

    public void OnItemPress(GameObject selectedOrderIndex)
    {
        AudioBox.PlayAudio("tap");
        iTween.PunchScale(selectedOrderIndex, new Vector3(0.7f, 0.7f, 0f), 1.0f);
        // The slot name indexes the selected order's products, matching the order in which
        // RefreshItems filled the slots.
        int prodIndex = Convert.ToInt32(selectedOrderIndex.name); 
        if (selectedNoteIndx >= 0 && selectedNoteIndx <= 5)
        {
            List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
            PlaneOrderModel orderModel = orderList[selectedNoteIndx];
            if (orderModel != null)
            {
				string label = orderModel.products [prodIndex].itemName;
                label = GFUtil.GetPresentableName(label);
                itemDescriptionLabel.text = label;
                // The description bubble sits 55 units above the pressed item; OnItemRelease hides
                // it.
                Vector3 pos=new Vector3(selectedOrderIndex.transform.localPosition.x,selectedOrderIndex.transform.localPosition.y+55,0);
                descriptionGameobject.transform.localPosition = pos;
				descriptionGameobject.SetActive (true);
            }
        }
    }

    public void OnItemRelease()
    {
        descriptionGameobject.SetActive(false);
    }

    private void ShowRemainingTime(long dtime)
    {
        if (dtime >= 0)
        {
            remaingTimeInSeconds = dtime;
            // Runs once at once and then every second; for dtime 2 the label shows 2, 1 and 0, and
            // the fourth tick restores the items.
            InvokeRepeating("SetRemainingTimeText", 0f, 1.0f);
        }
    }

    private void SetRemainingTimeText()
    {
        // The count goes down to -1 first, so 0 is shown for one tick before the items come back.
        // The repeating invoke is then cancelled after refreshing the items once.
        if (remaingTimeInSeconds >= 0)
        {
            discardTimer.text = MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
            remaingTimeInSeconds--;
        }
        else
        {
            List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
            PlaneOrderModel orderModel = orderList[selectedNoteIndx];
            CancelInvoke("SetRemainingTimeText");
            EnableTimerGameobject(false);
            RefreshItems(orderModel);
        }
    }

    private long GetDiscardTime(PlaneOrderModel orderModel)
    {
        // Negative results are clamped to 0, so callers only need to test for a positive wait.
        long dtime = GFUtil.getRemainingTime(Convert.ToInt64(orderModel.discardTimeSetAt), Convert.ToInt64(orderModel.remainingDiscardTime));
        if (dtime > 0)
        {
            return dtime;
        }
        return 0;
    }

    private void HideItems()
    {
        foreach (ItemView item in itemsView)
        {
            item.item.SetActive(false);
        }
    }

    private void RefreshItems(PlaneOrderModel planeOrderModel)
    {  
        List<PlaneItemModel> itemsList = planeOrderModel.products;
        int itemIndx = 0;
        // Slots are filled in list order, so itemsView needs at least as many entries as the order
        // has products.
        foreach (PlaneItemModel item in itemsList)
        {
            ItemView itemView = itemsView[itemIndx];
			int currCount = StashManager.getInstance().getItemCount(item.itemName);
			if(currCount >= item.quantityRequired)
			{
                itemView.tickMark.enabled = true;
                itemView.quantity.text = currCount + "/" + item.quantityRequired;
			}
            else
            {
                itemView.tickMark.enabled = false;
                // A shortfall shows the held count in red with NGUI colour tags; for example,
                // holding 3 of 5 shows a red 3 followed by a white /5.
                itemView.quantity.text = "[ff5555]" + currCount + "[ffffff]" + "/" + item.quantityRequired;
            }
            itemView.itemImage.spriteName = item.iconName;
            itemView.itemImage.MakePixelPerfect();
			itemView.item.SetActive(true);
            itemIndx++;
            // Same tween reset as for notes: the scale goes back to one before a fresh punch.
            iTween itween = itemView.item.GetComponent<iTween>();
            if (itween != null)
            {
                itemView.item.transform.localScale = Vector3.one;
                DestroyImmediate(itween);
            }
            iTween.PunchScale(itemView.item, new Vector3(0.7f, 0.7f, 0f), 1.0f);
        }

        item_customerName.text = planeOrderModel.clientName;
        item_earnedCoins.text = planeOrderModel.coinsEarn + "";
        item_earnedExp.text = planeOrderModel.expEarn + "";        
    }

    /// <summary>
    /// Returns true for an empty product list and stops at the first item the stash cannot cover.
    /// </summary>
    private bool IsAllItemsAvailable(PlaneOrderModel planeOrderModel)
    {
        List<PlaneItemModel> itemsList = planeOrderModel.products;

        foreach (PlaneItemModel item in itemsList)
        {
            int currCount = StashManager.getInstance().getItemCount(item.itemName);
            if (currCount >= item.quantityRequired)
            {
                continue;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
    public void DiscardButtonOnClick()
    {
        // Order matters here. The note is hidden, the slot is regenerated with a 600-second wait,
        // and the note is reselected so the panel switches to the countdown. Only then is the
        // invoke attached with -1, so it reads the new wait from the model.
        NoteView noteView = notesVeiw[selectedNoteIndx];
        if (noteView != null)
        {
            noteView.timerSprite.enabled = true;
            iTween.ScaleTo(noteView.note.transform.GetChild(0).gameObject, Vector3.zero, 1.0f);
            EnableTimerGameobject(true);
        }
        DiscardNote(selectedNoteIndx);
        GameObject tempGameobject = new GameObject(selectedNoteIndx + "");
        OnNoteSelection(tempGameobject);
        AddInvokeScript(noteView.note, -1);
    }

    private void DiscardNote(int selectedNoteIndx)
    {
        PlaneOrderManager.getInstance().InsertNewNoteAt(selectedNoteIndx, true);
    }
    private void DepartOrder(int selectedNoteIndx)
    {
        PlaneOrderManager.getInstance().InsertNewNoteAt(selectedNoteIndx, false);
    }

    private void PlaneDeliverOrder(bool isFromDiamonds)
    {
        // Rewards and stash changes must be taken from the old order before DepartOrder replaces
        // the slot with a new one.
        AssignRewardsAndSubstartItems(isFromDiamonds);
        int tempInt = selectedNoteIndx;
        DepartOrder(tempInt);
        planeController.DepartPlane(coinsReward, expReward);

        // The delivery count lives on GameController; it is persisted as a delta and counted
        // toward an achievement.
        GameController.planeDeliveryCount++;
        DeltaManager.sharedDeltaManager().UpdateObject(GameController.planeDeliveryCount, objectType.planeDeliveryCount);
        AchievementsManager.getInstance().performAchievementAction(achievementId.lordOfThesky, 1);

        closeAndScaleButton.Close();
    }

    public void PlaneButtonOnClick()
    {
        int tempInt = selectedNoteIndx;
        List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
        PlaneOrderModel orderModel = orderList[tempInt];
        // isComplete was set by UpdateNoteView from the stash. An incomplete order flashes its
        // tick for one second and offers the missing items for diamonds.
        if (orderModel.isComplete == true)
        {
            PlaneDeliverOrder(false);
        }
        else
        {
            notesVeiw[tempInt].tickMark.enabled = true;
            Invoke("HideTickMark", 1);
            ShowCompleteForDiamonds(orderModel);
        }

    }

    private void HideTickMark()
    {
        notesVeiw[selectedNoteIndx].tickMark.enabled = false;
    }

    private void PlaneDeliveryFromDimaonds()
    {
        PlaneDeliverOrder(true);
    }

    public void DiamondsButtonOnClick()
    {
        // Clearing the wait costs 3 diamonds; with fewer, the purchase screen opens instead.
        if (GameStateManager.Instance().User.Diamonds >= 3)
        {
            GameController.AddData("diamonds", -3);
            AudioBox.PlayAudio("speedup");
            // The countdown is stopped and the stored wait is zeroed and saved before the note and
            // panel are redrawn; the note's PlaneNoteInvoke is removed last.
            CancelInvoke("SetRemainingTimeText");
            PlaneOrderManager.getInstance().RemoveDiscardTime(selectedNoteIndx);
            List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
            PlaneOrderModel orderModel = orderList[selectedNoteIndx];
            NoteView noteView = notesVeiw[selectedNoteIndx];
            if (noteView != null && orderModel != null)
            {
                UpdateNoteView(noteView, orderModel);
                EnableTimerGameobject(false);
                RefreshItems(orderModel);
                RemoveInvokeScript(noteView);
            }
        }
        else
        {
            GameController.OpenPurchasementScreen();
        }
    }

    /// <summary>
    /// Redraws the note and the item panel for one index without changing selectedNoteIndx.
    /// </summary>
    public void RefreshAfterDiscardTimeCompleted(int index)
    {
        List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
        PlaneOrderModel orderModel = orderList[index];
        NoteView noteView = notesVeiw[index];
        if (noteView != null && orderModel != null)
        {
            UpdateNoteView(noteView, orderModel);
            RefreshItems(orderModel);
        }
    }

    private void ShowCompleteForDiamonds(PlaneOrderModel orderModel)
    {
        // Sums a diamond price for each shortfall and maps item name to missing count; for
        // example, needing 5 and holding 3 adds the price of 2 and the entry "2".
        int totalDia = 0;
        System.Collections.Hashtable table = new System.Collections.Hashtable();
        for (int i = 0; i < orderModel.products.Count; i++)
        {
            string item = orderModel.products[i].itemName;
            string itemType = (string)LevelUpManager.getInstance().hashtableForItemType[item];
            int currCount = StashManager.getInstance().getItemCount(item);
            int reqCount = orderModel.products[i].quantityRequired;
            if (currCount < reqCount)
            {
                int remCount = reqCount - currCount;
                totalDia += DiamondsManager.GetDiamondsForSpeedUp(item, remCount, itemType);
                table.Add(item, remCount + "");
            }
        }

        GameController.CompleteForDiamonds.cost = totalDia;
        // Wires the dialog's diamonds button to deliver this order with isFromDiamonds set.
        CommonDialogs.onDiamondsButtonClicked = PlaneDeliveryFromDimaonds;
        GameController.OpenMachineMissingItemsDialog(table);
    }

    private void AssignRewardsAndSubstartItems(bool isFromDiamonds)
    {
        List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
        PlaneOrderModel orderModel = orderList[selectedNoteIndx];

        // Coins are doubled while the active event is PlaneDoubleCoins; experience is not scaled.
        if(GFUtil.GetActiveEventName().Equals(EventManager.Events.PlaneDoubleCoins.ToString()) == true)
        {
            coinsReward = orderModel.coinsEarn * 2;
        }
        else
        {
            coinsReward = orderModel.coinsEarn;
        }
        expReward = orderModel.expEarn;
        // A normal delivery removes each full required quantity. A diamond delivery removes only
        // what is held, the smaller of held and required, and skips items held at zero.
        if (!isFromDiamonds)
        {
            for (int i = 0; i < orderModel.products.Count; i++)
            {
                GameController.AddData(orderModel.products[i].itemName, -orderModel.products[i].quantityRequired);
            }
        }
        else
        {
            for (int i = 0; i < orderModel.products.Count; i++)
            {
                string itemName = orderModel.products[i].itemName;
                int currCount = StashManager.getInstance().getItemCount(itemName);
                if (currCount > 0)
                {
                    int reqCount = orderModel.products[i].quantityRequired;
                    if(currCount >= reqCount)
                    {
                        GameController.AddData(itemName, -reqCount);
                    }
                    else if(currCount < reqCount)
                    {
                        GameController.AddData(itemName, -currCount);
                    }
                }  
            }
        }
        

        // Animations start one unit above the plane and end 1.3 lower.
        Vector3 v3 = new Vector3(planeController.gameObject.transform.position.x,
            planeController.gameObject.transform.position.y + 1, 0);
        

        // A diamond delivery first animates the diamond cost. Each product then gets its own
        // animation and sound, each 0.8 seconds after the previous one.
        if (isFromDiamonds)
        {
            DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(tra,
                        v3, v3.y-1.3f,
                        .5f, 0f, "icon_diamonds", "-" + GameController.CompleteForDiamonds.cost, null));
            tra += 0.8f;
        }

        for (int i = 0; i < orderModel.products.Count; i++)
        {
            string iconName = orderModel.products[i].iconName;
            int quntity = - orderModel.products[i].quantityRequired;
            DeductionAnimation.instance.Invoke("PlaySound",tra);

            DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(tra,
                        v3, v3.y - 1.3f,
                        .5f, 0f, iconName, string.Empty+quntity, null));

            tra += 0.8f;
        }  
    }

    private void EnableDiscardButton(bool val)
    {
        discardButton.SetActive(val);
    }
    private void EnablePlaneButton(bool val)
    {
        planeButton.SetActive(val);
    }
    /// <summary>
    /// The countdown and the item panel, with its discard and plane buttons, are shown one at a
    /// time: turning on one turns off the other.
    /// </summary>
    private void EnableTimerGameobject(bool val)
    {
        timerGameobject.SetActive(val);
        itemsGameobject.SetActive(!val);
        EnableDiscardButton(!val);
        EnablePlaneButton(!val);
    }

    /// <summary>
    /// The note index is parsed from the note's name. A remainingTime of -1 means the wait is read
    /// from the order model, as happens right after a discard.
    /// </summary>
    private void AddInvokeScript(GameObject obj,long remainingTime)
    {
        if (obj != null)
        {
            int noteIndx = Convert.ToInt32(obj.name);
            PlaneNoteInvoke scriptInstalnce=obj.AddComponent<PlaneNoteInvoke>();
            if (scriptInstalnce != null)
            {
                if (remainingTime == -1)
                {
                    List<PlaneOrderModel> orderList = PlaneOrderManager.getInstance().GetPlaneOrderList();
                    PlaneOrderModel orderModel = orderList[noteIndx];
                    long dtime = GFUtil.getRemainingTime(Convert.ToInt64(orderModel.discardTimeSetAt), Convert.ToInt64(orderModel.remainingDiscardTime));
                    scriptInstalnce.SetInvokeForMinutes(dtime, noteIndx, this);
                }
                else
                {
                    scriptInstalnce.SetInvokeForMinutes(remainingTime, noteIndx, this);
                }
            }
        }
    }

    private void RemoveInvokeScript(NoteView noteView)
    {
        PlaneNoteInvoke scriptInstance = noteView.note.GetComponent<PlaneNoteInvoke>();
        if (scriptInstance != null)
        {
            Destroy(scriptInstance);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Acts only on resume: touches are re-enabled and the screen closes.
        if (!pauseStatus)
        {
            GameController.GridMovement.EnableTouchesCount();
            closeAndScaleButton.Close();
        }
    }

    public void CloseButtonOnClick()
    {
        // Resets the shared plane state to Idle before telling the controller the screen closed.
        PlaneOrderManager.planeEnumState = PlaneOrderManager.PlaneState.Idle;
        planeController.PlaneOrderClosed();
        closeAndScaleButton.Close();
    }
}
