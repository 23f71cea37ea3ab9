/*
 * Slot cell that buys an extra stall slot with diamonds. Its label shows diamondsForNewSlot from
 * the RSS model and is re-read after each purchase. A tap in the own city checks the 30-slot cap,
 * then the diamond balance, spends the diamonds, plays the deduction animation and adds a slot to
 * the RoadSideView tagged RSSPrefab. Without enough diamonds it opens the purchase screen.
 */
using UnityEngine;
/// <summary>
/// Diamond slot.
/// To Add new slot in RSS
/// </summary>
public class RSSDiamondSlot : MonoBehaviour {

    [SerializeField]
    UILabel diamondCountLabel;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        UpdateDiamondLabel();
    }

    /// <summary>
    /// Updates the diamond label.
    /// </summary>
    void UpdateDiamondLabel()
    {
        diamondCountLabel.text = RSSManager.getInstance().GetRSSModel().diamondsForNewSlot + "";
    }

    /// <summary>
    /// Diamonds the cell on click From Editor.
    /// </summary>
    public void DiamondCellOnClick()
    {
        AudioBox.PlayAudio("tap");
        
        // Visitors to a friend's city cannot buy, though the tap sound has already played.
        if(GameController.GetGameDataController().IsOnFriend)
        {
            return;
        }
        
        // The 30-slot cap is checked before the diamond balance.
        if(RSSManager.getInstance().GetRSSModel().slotsCount >= 30)
        {
            GameController.PopupMessage("Max Limit Reached","You already have Maximum Slots","Ok");
        }
        else if(GameStateManager.Instance().User.Diamonds >= RSSManager.getInstance().GetRSSModel().diamondsForNewSlot)
        {
            // The price is read before AddNewSlotAgainstDiamonds runs, so the deducted amount and
            // the animated text both use the price in effect at the tap.
            GameStateManager.Instance().User.setDiamonds(RSSManager.getInstance().GetRSSModel().diamondsForNewSlot,arithMatic.subtract);
            ShowAnimation(this.transform.position, "icon_diamonds","" + RSSManager.getInstance().GetRSSModel().diamondsForNewSlot,this.transform,true);
            RSSManager.getInstance().AddNewSlotAgainstDiamonds();
            AddNewSlot();
            AudioBox.PlayAudio("sell");
        }
        else
        {
            GameController.OpenPurchasementScreen();
        }
    }

    /// <summary>
    /// Adds the new slot.
    /// </summary>
    void AddNewSlot()
    {
        GameObject rss_object = GameObject.FindGameObjectWithTag("RSSPrefab");
        if(rss_object != null)
        {
            RoadSideView view = rss_object.GetComponent<RoadSideView>();
            if(view != null)
            {
                view.AddNewSlot();
            }
        }
        // Refreshes the price label after the purchase.
        UpdateDiamondLabel();
    }

    void ShowAnimation(Vector3 pos, string iconName, string quantity, Transform parent, bool isSubstract)
    {
        GFUtil.ShowIconAnimationAtDialogCamera(pos, iconName, parent, isSubstract);
        GFUtil.ShowTextAnimationAtDialogCamera(pos, quantity, parent, isSubstract);
    }
}
