/*
 * Fading floating icon or text. Awake picks up a sprite and/or a label on the object and starts
 * the alpha at 4. Update then lowers it by 0.05 each frame and destroys the object once it drops
 * below zero, about 80 frames later. Objects named "Sprite OnScreenIcon" or "Label
 * OnScreenIconText" never fade and are held at alpha 0 instead.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/On Screen Icon")]
public class OnScreenIconController : MonoBehaviour
{
	private UISprite sprite;

	private UILabel label;

	private bool isSprite;

	private void Awake()
	{
		if (base.gameObject.GetComponent<UISprite>() != null)
		{
			this.sprite = base.gameObject.GetComponent<UISprite>();
			this.sprite.alpha = 4f;
			this.isSprite = true;
		}
		if (base.gameObject.GetComponent<UILabel>() != null)
		{
			this.label = base.gameObject.GetComponent<UILabel>();
			this.label.alpha = 4f;
			// When the object has both a sprite and a label, Update follows only the label.
			this.isSprite = false;
		}
	}

	public void SetAlpha(int alpha)
	{
		if (this.sprite != null)
		{
			this.sprite.alpha = (float)alpha;
		}
		if (this.label != null)
		{
			this.label.alpha = (float)alpha;
		}
	}

	private void Update()
	{
		if (this.isSprite)
		{
			if (base.name != "Sprite OnScreenIcon")
			{
				this.sprite.alpha = this.sprite.alpha - 0.05f;
				if (this.sprite.alpha < 0f)
				{
					Destroy(base.gameObject, 0f);
				}
			}
			else
			{
				this.sprite.alpha = 0f;
			}
		}
		else if (base.name != "Label OnScreenIconText")
		{
			this.label.alpha = this.label.alpha - 0.05f;
			if (this.label.alpha < 0f)
			{
				Destroy(base.gameObject, 0f);
			}
		}
		else
		{
			this.label.alpha = 0f;
		}
	}
}
