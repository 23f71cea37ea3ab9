/*
 * Fills one gift-list row: UpdateView stores the helper model, shows its friendName and profile
 * picture through GFUtil, and writes the count as "Gifts : N".
 */
using UnityEngine;

public class BoatGiftItemView : MonoBehaviour 
{
    BoatHelperModel boatHelperModel;
    public UILabel personName;
    public UITexture persomImage;

    public UILabel giftsCount;
    public UISprite bg;

	void Start () {
	
	}

    public void UpdateView(BoatHelperModel itemModel,int giftCount)
    {
        boatHelperModel = itemModel;
        ShowSoldSlot();
        giftsCount.text = "Gifts : " + giftCount;
    }

    void ShowSoldSlot()
    {
        personName.text = boatHelperModel.friendName;
        GFUtil.ShowProfileImage(boatHelperModel.friendId, persomImage);
    }
}
