/*
 * Handles the yes, no and maybe buttons of a customer's offer popup. Global customer data decides
 * whether customer A or B is served. "Yes" sells straight from the stash when it holds enough
 * items. If it does not, the player is offered a diamond price for the shortfall, and the sale
 * finishes through a callback. Each path then closes the popup and tells an active tutorial that
 * the customer action is done.
 */
using UnityEngine;
using System.Collections;
using CommonDialogsNs;

[AddComponentMenu("Alex Sample/ButtonCustomerConfirm")]
public class ButtonCustomerConfirm : MonoBehaviour
{
    public enum Action
    {
        yes,
        no,
        maybe
    }

    public Action action;

    public CloseAndScaleButton closeAndScaleButton;
    /// <summary>
    /// Stash count saved when the stash is short, so the diamond callback removes only what was
    /// actually there.
    /// </summary>
    private int availableDeductedAmount;
    /// <summary>
    /// Start point of the deduction animations, set in Sell to 1.5 units above the customer sprite.
    /// </summary>
    private Vector3 posDeduction = Vector3.zero;
    void Start()
    {
    }

    public void OnClick()
    {
        AudioBox.PlayAudio("tap");
        switch (action)
        {
            case ButtonCustomerConfirm.Action.yes:

                int quantity;
                int countInStash = 0;
                int currentOffer = 0;
                string itemName = string.Empty;
                // Any selection other than CustomerA is treated as customer B.
                if (GameController.GlobalCustomerData.selectedCustomer == GameController.GlobalCustomerData.Customer.CustomerA)
                {
                    currentOffer = GameController.GlobalCustomerData.currentOfferA;
                    quantity = GameController.GlobalCustomerData.quantityCustomerA;
                }
                else
                {
                    currentOffer = GameController.GlobalCustomerData.currentOfferB;
                    quantity = GameController.GlobalCustomerData.quantityCustomerB;
                }

                itemName = OffersManager.GetItemName(currentOffer);
                countInStash = StashManager.getInstance().getItemCount(itemName);

                // Example: a customer wants 5 and the stash holds 2, so 3 go to the diamond dialog
                // and 2 are kept in availableDeductedAmount.
                if (countInStash >= quantity)
                {
                    Sell(true);
                    GameController.GridMovement.EnableTouches();
                }
                else
                {
                    // Deducted item count from the stash and pass it to buy item with diamonds.
                    availableDeductedAmount = countInStash;
                    ShowDiamondsScreen(itemName, (quantity - countInStash), OffersManager.GetOfferType(currentOffer));
                }
                break;

            case ButtonCustomerConfirm.Action.no:
                GameController.GridMovement.EnableTouches();

                if (GameController.GlobalCustomerData.selectedCustomer == GameController.GlobalCustomerData.Customer.CustomerA)
                {
                    GameController.GlobalCustomerData.isCustmerABonusActive = false;
                    GameController.GlobalCustomerData.offerActiveA = false;
                    GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.leaving;
                    // Writing -1 here is the same reset that Sell does once the customer leaves.
                    PlayerPrefs.SetInt("LastSavedCharacter_A", -1);
                }
                else
                {
                    GameController.GlobalCustomerData.isCustmerBBonusActive = false;
                    GameController.GlobalCustomerData.offerActiveB = false;
                    GameController.GlobalCustomerData.customerStateB = GameController.GlobalCustomerData.CustomerState.leaving;
                    PlayerPrefs.SetInt("LastSavedCharacter_B", -1);

                }

                CloseCustomerUI();

                break;
            case ButtonCustomerConfirm.Action.maybe:
                GameController.GridMovement.EnableTouches();
                CloseCustomerUI();
                break;
            default:
                break;
        }

        // Runs after every action, including maybe, so the tutorial can move on.
        if (TutorialController.isTutorialActive)
        {
            TutorialController.GetTutorialController().CustomerActionDone();
        }
    }

    /// <summary>
    /// The deduction animation is asked to clean up after 2 seconds, once its icons have played.
    /// </summary>
    public void CloseCustomerUI()
    {
        closeAndScaleButton.Close();
        DeductionAnimation.instance.CleanMemoryAfterTime(2);
    }

    private void ShowDiamondsScreen(string itemName, int quantity, string itemType)
    {
        Hashtable itemsInfo = new Hashtable();
        itemsInfo.Add(itemName, quantity + string.Empty);
        // The cost is stored in CompleteForDiamonds.cost, which DeductAnimation later shows as the
        // diamond amount spent.
        int diamondCost = DiamondsManager.GetDiamondsForSpeedUp(itemName, quantity, itemType);

        GameController.CompleteForDiamonds.cost = diamondCost;
        // Registers the callback that the common dialog calls when its diamonds button is pressed.
        CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = SpeedUpMissingItems;

        GameController.OpenMachineMissingItemsDialog(itemsInfo);
    }

    private void SpeedUpMissingItems()
    {
        // Passes false, so Sell removes the saved stash count rather than the full offer amount.
        Sell(false, availableDeductedAmount);
    }

    public void Sell(bool sellItems, int deductedAmountForDiamondsCase = 0)
    {
        // While the OfferDoubleCoins event is active, the cash reward doubles, e.g. a price of 40
        // pays 80; experience is never doubled.
        if (GFUtil.GetActiveEventName().Equals(EventManager.Events.OfferDoubleCoins.ToString()))
        {
            GameController.AddData("cash", GameController.GlobalLabels.CustomerPopup.priceoffer * 2);
        }
        else
        {
            GameController.AddData("cash", GameController.GlobalLabels.CustomerPopup.priceoffer);
        }
        GameController.AddData("exp", GameController.GlobalLabels.CustomerPopup.expoffer);

        if (GameController.GlobalCustomerData.selectedCustomer == GameController.GlobalCustomerData.Customer.CustomerA)
        {
            if (sellItems)
            {
                // A normal sale removes CustomerPopup.amount items from the stash through a
                // negative AddData.
                GameController.AddData(OffersManager.GetItemName(GameController.GlobalCustomerData.currentOfferA), -GameController.GlobalLabels.CustomerPopup.amount);
            }
            else
            {
                GameController.AddData(OffersManager.GetItemName(GameController.GlobalCustomerData.currentOfferA), -deductedAmountForDiamondsCase);
            }

            GameController.GlobalCustomerData.offerActiveA = false;
            GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.leaving;
            PlayerPrefs.SetInt("LastSavedCharacter_A", -1);

            // The animation is anchored on the scene object named "Sprite CustomerA", which must
            // exist for this lookup to succeed.
            Vector3 posPlayer = UnityEngine.GameObject.Find("Sprite CustomerA").transform.position;
            posDeduction = new Vector3(posPlayer.x, posPlayer.y + 1.5f, posPlayer.z);
            DeductAnimation(posPlayer, sellItems);

            GameController.GlobalCustomerData.isCustmerABonusActive = false;
        }
        else
        {
            if (sellItems)
            {
                GameController.AddData(OffersManager.GetItemName(GameController.GlobalCustomerData.currentOfferB), -GameController.GlobalLabels.CustomerPopup.amount);
            }
            else
            {
                GameController.AddData(OffersManager.GetItemName(GameController.GlobalCustomerData.currentOfferB), -deductedAmountForDiamondsCase);
            }
            GameController.GlobalCustomerData.offerActiveB = false;

            PlayerPrefs.SetInt("LastSavedCharacter_B", -1);
            GameController.GlobalCustomerData.customerStateB = GameController.GlobalCustomerData.CustomerState.leaving;

            Vector3 pos = UnityEngine.GameObject.Find("Sprite CustomerB").transform.position;
            posDeduction = new Vector3(pos.x, pos.y + 1.5f, pos.z);
            DeductAnimation(pos, sellItems);

            GameController.GlobalCustomerData.isCustmerBBonusActive = false;
        }

        AchievementsManager.getInstance().performAchievementAction(achievementId.weedBoss, 1);
        CloseCustomerUI();
        AudioBox.PlayAudio("sell");

        // A random harvest item drops at the button's own position, not at the customer.
        GameController.HarvesRandomItem(transform.position);
    }

    /// <summary>
    /// Starts the reward and cost animations 0.8 s apart. A diamond purchase adds a diamond icon at
    /// 0 s, which moves the item, gold and experience icons to 0.8, 1.6 and 2.4 s; a stash sale
    /// starts them at 0, 0.8 and 1.6 s.
    /// </summary>
    private void DeductAnimation(Vector3 pos, bool isShowDiamond)
    {
        float waitTime = 0;
        if (!isShowDiamond)
        {
            DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(waitTime, posDeduction, posDeduction.y - 1f, 1f, 0, "icon_diamonds", "- " + GameController.CompleteForDiamonds.cost, null));
            waitTime += .8f;
        }

        DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(waitTime, posDeduction, posDeduction.y - 1f, 1f, 0, GameController.GlobalLabels.CustomerPopup.itemIconSpriteName, "- " + GameController.GlobalLabels.CustomerPopup.amount, null));
        waitTime += .8f;
        if (GFUtil.GetActiveEventName().Equals(EventManager.Events.OfferDoubleCoins.ToString()))
        {
            // The gold label repeats the doubling used in Sell, so the amount shown matches the
            // cash paid.
            DeductionAnimation.instance.StartCoroutine(GameController.MoveOnScreenIconAfterDelay(waitTime, pos, new Vector2(0, 1.5f), 4, 0, "icon_gold", "+ " + (GameController.GlobalLabels.CustomerPopup.priceoffer * 2), null));
        }
        else
        {
            DeductionAnimation.instance.StartCoroutine(GameController.MoveOnScreenIconAfterDelay(waitTime, pos, new Vector2(0, 1.5f), 4, 0, "icon_gold", "+ " + GameController.GlobalLabels.CustomerPopup.priceoffer, null));
        }
        waitTime += .8f;
        DeductionAnimation.instance.StartCoroutine(GameController.MoveOnScreenIconAfterDelay(waitTime, pos, new Vector2(0, 1.5f), 4, 0, "icon_exp", "+ " + GameController.GlobalLabels.CustomerPopup.expoffer, null));
    }
}
