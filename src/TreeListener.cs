/*
 * Follows the pointer while a tree is dragged for placement, tinting the tree's sprite green over
 * a free spot and red otherwise, and tries to place it when the mouse is released. Validity comes
 * from a raycast each frame: the spot needs a hit named "machinearea" and no hit on another
 * machine, decoration or tree. Placement checks coins and diamonds, deducts both costs, plays a
 * sound and a cost animation and grants experience. A coin shortfall opens a dialog whose diamonds
 * button calls TreePlacedFromDiamonds with the saved position.
 */
using UnityEngine;
using System.Collections;

public class TreeListener : MonoBehaviour
{

    /// <summary>
    /// Set only by ChangeColor and read by TryPlaceTree, so it holds the result of the latest
    /// frame's raycast.
    /// </summary>
    bool isValidPosition = false;
    /// <summary>
    /// Screen position of the last placement attempt, kept for the diamonds-button callback.
    /// </summary>
    Vector3 treePosition = Vector3.zero;

    // Update is called once per frame
    void Update()
    {

        if (TreePlacing.Current.dragging)
        {

            Vector3 touchPosition = Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(touchPosition);
            RaycastHit[] hits;
            // True means no blocking object has been hit yet; it turns false on the first blocker.
            bool isMachine = true;
            bool isField = false;
            hits = Physics.RaycastAll(ray);

            foreach (RaycastHit hit in hits)
            {

                // Hits on an object sharing this object's name are not treated as blockers.
                if (!hit.collider.name.Equals(name))
                {

                    if (hit.collider.name.Contains("Machine") ||
                        hit.collider.name.Contains("Decoration") ||
                        hit.collider.name.Contains("TreePrefab"))
                    {

                        isMachine = false;
                        // Stopping at the first blocker can skip a later machinearea hit, but the
                        // result is red either way.
                        break;
                    }
                }

                if (hit.collider.name.Equals("machinearea"))
                {
                    isField = true;
                }
            }

            // Example: hits on this tree and machinearea only give green; machinearea plus a
            // Decoration collider give red.
            if (isMachine && isField)
            {
                ChangeColor("green");
            }
            else
            {
                ChangeColor("red");
            }

            // The colour check above runs first, so the release uses this frame's validity.
            if (Input.GetMouseButtonUp(0))
            {
                TreePlacing.Current.dragging = false;
                // Unity defers Destroy to the end of the frame, so TryPlaceTree below still runs.
                Destroy(gameObject.GetComponent<TreeListener>());
                Destroy(gameObject.GetComponent<ScreenMovement>());
                TryPlaceTree(Input.mousePosition);
                GameController.RevertDraggableSprite();
            }
        }
    }

    void ChangeColor(string colorName)
    {

        UISprite sprite = GetComponent<UISprite>();

        if (sprite != null)
        {

            // Unknown names, or a missing UISprite, leave isValidPosition as it was.
            if (colorName.Equals("default"))
            {
                isValidPosition = true;
                sprite.color = Color.white;
            }
            else if (colorName.Equals("green"))
            {
                isValidPosition = true;
                sprite.color = Color.green;
            }
            else if (colorName.Equals("red"))
            {
                isValidPosition = false;
                sprite.color = Color.red;
            }
        }
    }

    void TryPlaceTree(Vector3 pos)
    {
        GameController.GridMovement.EnableTouches();
        treePosition = pos;
        if (isValidPosition)
        {

            // Diamonds are checked only when coins suffice; a coin shortfall goes to the dialog
            // below whatever the diamond balance.
            if (GameStateManager.Instance().User.Coins >= TreePlacing.Current.cashCost)
            {
                if (GameStateManager.Instance().User.Diamonds >= TreePlacing.Current.diamondCost)
                {
                    DeltaManager.sharedDeltaManager().AddTree(pos);
                    AudioBox.PlayAudio("seed_1");
                    GameStateManager.Instance().User.setCoins(TreePlacing.Current.cashCost, arithMatic.subtract);
                    // Both costs are subtracted, whichever of them is non-zero.
                    GameStateManager.Instance().User.setDiamonds(TreePlacing.Current.diamondCost, arithMatic.subtract);

                    // The animation starts 50 screen pixels above the drop point, converted to
                    // world space.
                    Vector3 newpos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y + 50, pos.z));
                    // Only one cost is shown: gold when cashCost is above zero, otherwise
                    // diamonds, e.g. cash 0 and diamonds 5 shows "-5" with the diamond icon.
                    if (TreePlacing.Current.cashCost > 0)
                    {
                        DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0.3f, newpos, newpos.y - 1.3f, 0.5f, 0f, "icon_gold", "-" + TreePlacing.Current.cashCost));
                    }
                    else
                    {
                        DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0.3f, newpos, newpos.y - 1.3f, 0.5f, 0f, "icon_diamonds", "-" + TreePlacing.Current.diamondCost));
                    }
                    GameController.AddData("exp", TreePlacing.Current.expOnPlace);
                }
                else
                {
                    GameController.PopupMessage(Localization.Get("NotEnoughDiamonds"), Localization.Get("NEDMessage"), Localization.Get("Okay"));
                    Debug.Log("<b>TREE CONTROLLER</b>: Stopped placing: Aborted not enough diamonds" + "\n");
                }

            }
            else
            {
                Hashtable hashtable = new Hashtable();
                int userCoins = (System.Convert.ToInt32(GameStateManager.Instance().User.Coins));
                int MachineCost = TreePlacing.Current.cashCost;
                // Coin shortfall, e.g. cost 300 with 120 coins gives 180, which DiamondsManager
                // converts to a diamond price for the dialog.
                int costBalance = MachineCost - userCoins;
                GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstCoins(costBalance);
                hashtable.Add("coin", costBalance + string.Empty);
                // The dialog's diamonds button will run TreePlacedFromDiamonds, which uses the
                // treePosition set above.
                CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = TreePlacedFromDiamonds;
                GameController.OpenMachineMissingItemsDialog(hashtable);
            }
        }
        else
        {

            Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);
            GameController.DisplayOnScreenMessage(Localization.Get("Cannot Place Here"), worldPos.x, worldPos.y);
        }
    }

    /// <summary>
    /// Repeats the success branch of TryPlaceTree with the saved screen position, including
    /// subtracting the full cash and diamond costs.
    /// </summary>
    void TreePlacedFromDiamonds()
    {
        DeltaManager.sharedDeltaManager().AddTree(treePosition);
        AudioBox.PlayAudio("seed_1");
        GameStateManager.Instance().User.setCoins(TreePlacing.Current.cashCost, arithMatic.subtract);
        GameStateManager.Instance().User.setDiamonds(TreePlacing.Current.diamondCost, arithMatic.subtract);

        Vector3 newpos = Camera.main.ScreenToWorldPoint(new Vector3(treePosition.x, treePosition.y + 50, treePosition.z));
        if (TreePlacing.Current.cashCost > 0)
        {
            DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0.3f, newpos, newpos.y - 1.3f, 0.5f, 0f, "icon_gold", "-" + TreePlacing.Current.cashCost));
        }
        else
        {
            DeductionAnimation.instance.StartCoroutine(DeductionAnimation.instance.ShowDeductionAnimation(0.3f, newpos, newpos.y - 1.3f, 0.5f, 0f, "icon_diamonds", "-" + TreePlacing.Current.diamondCost));
        }
        GameController.AddData("exp", TreePlacing.Current.expOnPlace);

    }
}
