/*
 * Toggles a sprite's mirror state on click: FlipMachine sets its Y rotation to 180 degrees or back
 * to zero depending on its current rotation, then onFlipDone fires. SetSpriteFlip must supply the
 * sprite before the first click.
 */
using UnityEngine;

public class FlipController : MonoBehaviour
{

    public delegate void OnFlipDone();

    public OnFlipDone onFlipDone;

    private UISprite flipSprite;

    public void SetSpriteFlip(UISprite sprite)
    {
        flipSprite = sprite;
    }

    void OnClick()
    {
        FlipMachine();
        onFlipDone();
    }

    void FlipMachine()
    {
        if (!GFUtil.ConvertRotationValueToBool(flipSprite))
        {
            flipSprite.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            flipSprite.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
