/*
 * Shows an item's localized presentable name in the shared LabelController label while the button
 * is held. On press it moves the label's target to this object and sets label and background to
 * alpha 1; on release it sets them to alpha 0.
 */
using UnityEngine;
//PRAGMA MARK - INFORMATION
/*
	Shows name of item instance (machine/animal for now)
 */
//PRAGMA MARK - INFORMATION END

[AddComponentMenu("Jordan Vale/ShowItemNameButton")]
public class ShowItemNameButton : ShowItemNameButtonBase {
    public override string itemName { get; set; }
    
    public override void OnPress(bool pressed){
        if (pressed && LabelController.target!=null)
        {
            LabelController.target.transform.position = gameObject.transform.position;
        }
        else 
        {
            Debug.LogWarning("Shop item has no target assigned to labelcontroller");
        }
        
        // Label and sprite are checked apart from the target, so the name still shows and hides
        // when no target is assigned.
        if(LabelController.label != null && LabelController.sprite != null)
        {
            if (pressed)
            {
                LabelController.label.text = Localization.Get(GFUtil.GetPresentableName(itemName));
                LabelController.label.alpha = 1;
                LabelController.sprite.alpha = 1;
                
            }else
            {
                LabelController.label.text = Localization.Get(GFUtil.GetPresentableName(itemName));;
                LabelController.label.alpha = 0;
                LabelController.sprite.alpha = 0;               
            }           
        }else
        {
            Debug.LogWarning("Shop item has no label and sprite for labelcontroller");
        }
    }
}
