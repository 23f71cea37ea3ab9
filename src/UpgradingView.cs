/*
 * Holds the widgets and counts for one upgrade row; the upgrade dialogs fill and read these
 * fields.
 */
using UnityEngine;

public class UpgradingView : MonoBehaviour
{
    public UISprite imageSprite;

    public UILabel countLabel;

    public int amountRequired;

    [HideInInspector]
    public int availableAmount;

    public CompleteUpgradeItemButtonCommon completeUpgradeItemButton;

    public CompleteUpgradeItemButton.UpgradeItem itemType;
}
