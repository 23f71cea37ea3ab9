/*
 * Stores this object's "Label" and "Sprite" children in static fields, with the text cleared and
 * the sprite hidden. With several instances, the last Start to run wins.
 */
using UnityEngine;

[AddComponentMenu("Briberia Ixsazo/LabelController")]
public class LabelController : MonoBehaviour{
	public static UILabel label;
	public static UISprite sprite;
    public static GameObject target;
	
	void Start () {
		label = BabySitter.FindChild(gameObject, "Label").GetComponent<UILabel>();
		sprite = BabySitter.FindChild(gameObject, "Sprite").GetComponent<UISprite>();
        target = gameObject;
        label.text = string.Empty;
        sprite.alpha = 0f;
	}
}
