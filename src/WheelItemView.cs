/*
 * Displays one wheel slot. SetWheelItemModel stores the model and starts a fade. The sprite fades
 * out, FadeOutDone swaps the sprite and the quantity label and resizes the slot, and the sprite
 * then fades back in.
 */
using UnityEngine;
using System.Collections;
using System;

public class WheelItemView : MonoBehaviour
{
    public UISprite imageSprite;
    public UILabel quantityLabel;

    [HideInInspector]
    public WheelItemModel wheelItemModel;

    public void SetWheelItemModel(WheelItemModel itemModel)
    {
        this.wheelItemModel = itemModel;

        StartCoroutine(DoFadeOut());
    }

    IEnumerator DoFadeOut()
    {
        imageSprite.alpha = 1f;
        // Alpha drops by 0.1 every 0.03 seconds, about ten steps or 0.3 seconds. It is then set to
        // exactly 0, because the float steps can end just below zero.
        while(imageSprite.alpha > 0f)
        {
            yield return new WaitForSeconds(0.03f);
            imageSprite.alpha -= 0.1f;
        }
        imageSprite.alpha = 0f;

        FadeOutDone();
    }

    void FadeOutDone()
    {
        imageSprite.spriteName = wheelItemModel.image;
        // Crop quantities show ×10, matching the reward that is granted; a zero or negative
        // quantity shows nothing.
        if (wheelItemModel.quantity > 0 && wheelItemModel.itemType.Equals(GFConstants.ItemType.Crop.ToString()))
        {
            this.quantityLabel.text = ((wheelItemModel.quantity)*10) + string.Empty;
        }else if(wheelItemModel.quantity > 0)
        {
            this.quantityLabel.text = wheelItemModel.quantity + string.Empty;
        }else 
        {
            this.quantityLabel.text = string.Empty;
        }

        MakeSpriteAdjustments();

        StartCoroutine(DoFadeIn());
    }

    IEnumerator DoFadeIn()
    {
        imageSprite.alpha = 0f;
        while (imageSprite.alpha < 1f)
        {
            yield return new WaitForSeconds(0.03f);
            imageSprite.alpha += 0.1f;
        }
        imageSprite.alpha = 1f;
    }

    void MakeSpriteAdjustments()
    {
        imageSprite.MakePixelPerfect();
        transform.localScale = new Vector3(0.5f,0.5f,0f);
    }

    void OnDestroy()
    {
        // Stops any fade still running when the object is destroyed.
        StopAllCoroutines();
    }
}
