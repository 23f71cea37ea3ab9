//model class used to unlocked items information , like it's quantity itemtype etc.
public class UnlockModel {
	public string itemName;
	public string itemIconName;
	public string itemType;
	public int itemQuantity;
}
