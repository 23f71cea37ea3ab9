/*
 * Fills a customer offer popup once on start from the shared
 * GameController.GlobalLabels.CustomerPopup data: header, message, quantity and price labels,
 * owned count, customer portrait and item icons. The same item name and icon go to both the large
 * and the small description panel, and the show and hide methods toggle each panel's visibility.
 */
using UnityEngine;
using Prime31;

[AddComponentMenu("Briberia Ixsazo/CustomerBuyScreenController")]
public class CustomerBuyScreenController : MonoBehaviour {

    public GameObject descriptionGameObject;
    public UILabel descriptionItemName;
    public GameObject descriptionSmallGameObject;
    public UILabel descriptionSmallItemName;
    public UILabel labelHeader;
    public UILabel labelMessage;
    public UILabel labelOfferFor;
    public UILabel labelOfferWhat;
    public UILabel labelYouhave;
    public UISprite itemIcon;
    public UISprite itemIconSmall;
    public UITexture customerImg;

    void Start() {
	
        labelHeader.text = GameController.GlobalLabels.CustomerPopup.header;
        labelMessage.text = GameController.GlobalLabels.CustomerPopup.message;
        int amount = GameController.GlobalLabels.CustomerPopup.amount;
        int youhave = GameController.GlobalLabels.CustomerPopup.youhave;
        labelOfferWhat.text = amount + " " + Localization.Get("for");
        labelOfferFor.text = GameController.GlobalLabels.CustomerPopup.priceoffer.ToString();
        // The owned count gets an NGUI colour tag prefix: one colour when the player has none,
        // another otherwise.
        if(youhave == 0) {
            labelYouhave.text = "[ff3333]" + youhave;
        }
        else {
            labelYouhave.text = "[333444]" + youhave;
        }

        // The portrait path is "CustomerFullScreen/customer_" plus the popup's image name. If
        // Resources.Load finds nothing there, the texture is null.
        Texture customerTexture = Resources.Load("CustomerFullScreen/customer_" + GameController.GlobalLabels.CustomerPopup.customerImgSpriteName) as Texture;
        customerImg.mainTexture = customerTexture;
        itemIcon.spriteName = GameController.GlobalLabels.CustomerPopup.itemIconSpriteName;
        itemIconSmall.spriteName = GameController.GlobalLabels.CustomerPopup.itemIconSpriteName;
        string itemName = GameController.GlobalLabels.CustomerPopup.message;
        if (itemName != null && itemName.Length > 10)
        {
            itemName = itemName.Replace("I want some ", string.Empty);
        }
        descriptionItemName.text = Localization.Get(itemName);
        descriptionSmallItemName.text = Localization.Get(itemName);

        AddIdleAnimation();

    }

    void ShowDescription() {
        descriptionGameObject.SetActive(true);
    }

    void HideDescription() {
        descriptionGameObject.SetActive(false);
    }

    void ShowSmallDescription() {
        descriptionSmallGameObject.SetActive(true);
    }

    void HideSmallDescription() {
        descriptionSmallGameObject.SetActive(false);
    }

    void AddIdleAnimation() {
    }
}
