/*
 * Holds the icon, name and required-amount widgets for one dialog row.
 */
using UnityEngine;

public class MachineMissingItemsView : MonoBehaviour
{
    public UISprite imageSprite;

    public UILabel itemName;

    public UILabel amountRequired;
}
