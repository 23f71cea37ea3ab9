/*
 * Turns on a UISprite or UILabel on the same GameObject at Start, chosen by wichComponent, and
 * finds that component first. With none selected, nothing is looked up or changed.
 */
using UnityEngine;

// Add 'EnableSpriteOnLoad' to the Components menu
[AddComponentMenu("Sample Tools/EnableSpriteOnLoad")]

public class EnableSpriteOnLoad : MonoBehaviour
{
	public enum ComponentEnum
	{
		none, sprite, label
	}
	[HideInInspector]
	public UISprite sprite;
	[HideInInspector]
	public UILabel label;
	public ComponentEnum wichComponent;
	void Start()
	{
		FindComponents();
		EnableComponents(true);
	}
	
	/// <summary>
	/// This relies on FindComponents having filled the matching field, because a null field makes
	/// the assignment throw.
	/// </summary>
	public void EnableComponents(bool enable)
	{
		// Enable or disable component(s) based on 'wichComponent'
		switch(wichComponent)
		{
			case ComponentEnum.sprite: 
				sprite.enabled = enable; 
				break;
			case ComponentEnum.label: 
				label.enabled = enable; 
				break;
		}
	}
	
	public void FindComponents()
	{
		// Find the component(s) based on 'wichComponent'
		switch(wichComponent)
		{
			case ComponentEnum.sprite: sprite = gameObject.GetComponent<UISprite>(); 
			break;
			case ComponentEnum.label: label = gameObject.GetComponent<UILabel>(); 
			break;
		}
	}
	
	public void OnDrawGizmos()
	{
 		if (!Application.isEditor) FindComponents();
	}
}
