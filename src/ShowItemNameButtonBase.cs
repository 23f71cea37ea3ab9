/*
 * Abstract contract: a settable item name and a press handler.
 */
using UnityEngine;

public abstract class ShowItemNameButtonBase : MonoBehaviour {
    public abstract string itemName {get; set;}
    public abstract void OnPress(bool pressed);
}
