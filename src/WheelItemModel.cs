/*
 * Plain data for one wheel slot: name, sprite image, item type and quantity.
 */
using UnityEngine;

public class WheelItemModel
{
    public string name;
    public string image;
    public string itemType;
    public int quantity;
}
