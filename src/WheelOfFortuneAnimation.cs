/*
 * Flips the sprite on this object between the names prefix_1 and prefix_2 on a repeating timer.
 */
using UnityEngine;

[AddComponentMenu("Custom Components/WheelOfFortuneAnimation")]
public class WheelOfFortuneAnimation : MonoBehaviour 
{
	public string prefix;
	public int fps = 1;
	
	// Use this for initialization
	void Start () 
	{
		// fps is passed as the repeat interval in seconds, so the default of 1 swaps the sprite
		// once per second.
		InvokeRepeating("UpdateAnimation",0,fps);
		sprite = this.gameObject.GetComponent<UISprite>();
	}
	
	void UpdateAnimation()
	{
		// Any current name other than prefix_1, including one without this prefix, is replaced by
		// prefix_1.
		if(sprite.spriteName == prefix + "_1")
		{
			sprite.spriteName = prefix + "_2";
		}
		else
		{
			sprite.spriteName = prefix + "_1";
		}
	}

	UISprite sprite;
}
