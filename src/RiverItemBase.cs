/*
 * Base for river items. It finds the parent RiverController lazily, passes taps to it, and
 * destroys the object when its sprite animation reports it has finished.
 */
using UnityEngine;

public class RiverItemBase : MonoBehaviour 
{
	private RiverController _riverController;
	
	protected RiverController riverController
	{
		get
		{
			if(_riverController == null)
			{
				// Clones are parented to the controller before use, so this lookup works for them
				// as well as for templates.
				_riverController = this.transform.parent.GetComponent<RiverController>();
			}
			return _riverController;
		}
	}
	
	public virtual RiverController.ItemTypeId ItemType { get { return RiverController.ItemTypeId.Default; } }
	
	void Awake()
	{
		
		UISpriteAnimationWithFinish anim = GetComponent<UISpriteAnimationWithFinish>();
		
		// The animation finish callback is registered by name, so a clone is removed after a
		// single play.
		anim.OnFinishAnimation = "OnAnimationFinish";
	}
	
	protected virtual void OnClick()
	{
		riverController.OnItemClick(this);
	}
	
	public void OnAnimationFinish()
	{
		DestroyObject(this.transform.gameObject);
	}
}
