/*
 * Holds one selectable item's data and shows it as a list entry with its quantity and sprite. On
 * click the model goes to whichever view was passed to SetErrandBoyItemModel, and the errand boy
 * view takes precedence if both were set.
 */
using UnityEngine;

public class ErrandBoyItemModel
{
    public string name;
    public string image;
    public int quantity;
    public string type;
}

public class ErrandBoyItem : MonoBehaviour 
{
	public UILabel itemQuantity;
	public UISprite itemImage;
	public UIDragScrollView errandBoyScrollView;
	private ErrandBoyItemModel errandBoyItemModel;
	private ErrandBoyView errandBoyView;
	private RSSItemSelectionView rssItemView;

	public void SetErrandBoyItemModel(ErrandBoyItemModel itemModel,ErrandBoyView errandView){
		this.errandBoyItemModel = itemModel;
		this.errandBoyView = errandView;
		SetValues ();
	}
	public void SetErrandBoyItemModel(ErrandBoyItemModel itemModel,RSSItemSelectionView rssView){
		this.errandBoyItemModel = itemModel;
		this.rssItemView = rssView;
		SetValues ();
	}

	void SetValues(){
		itemQuantity.text = errandBoyItemModel.quantity+string.Empty;
		itemImage.spriteName = errandBoyItemModel.image;
	}

	void OnClick(){
		Debug.Log ("item is cliced");
		AudioBox.PlayAudio ("tap");
		if (errandBoyView != null) {
			errandBoyView.SetSelectedItem (errandBoyItemModel);
		} else if (rssItemView != null) {
			rssItemView.SetSelectedItem (errandBoyItemModel);
		}
	}

	/// <summary>
	/// Sizes the sprite to its texture, then halves the entry's scale and sets z to 0.
	/// </summary>
	void MakeSpriteAdjustments(){
		itemImage.MakePixelPerfect ();
		this.gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0f);
	}

	void Start () {
	
	}
}
