/*
 * Places one description label beside a chosen target and shows or hides it, skipping the
 * re-parenting when the target is unchanged.
 */
using UnityEngine;

[System.Serializable] 
public class InventoryItemLabel 
{
    public GameObject descriptionObject;
    public UISprite background;
    public UILocalize label;
    public Vector3 defaultLocalPos = new Vector3(0, 0, -20);
    public Vector3 defaultLocalScale = new Vector3(10, 10, 1);

    bool _isShown;
    Transform _targetObject;

    public void SetText(string text = null)
    {
        // A null text clears the localization key instead of passing null on.
        label.key = text == null ? string.Empty : text;
    }
    public void Show(bool isShown)
    {
        // The early return keeps repeated calls from toggling the object again.
        if (_isShown == isShown)
            return;
        _isShown = isShown;
        descriptionObject.SetActive(_isShown);
    }

    public void SetTarget(Transform targetObject)
    {
        // Requires a non-null target, since its parent and name are read below.
        if (targetObject != null && targetObject.Equals(_targetObject))
        {
            return;
        }

        _targetObject = targetObject;
        descriptionObject.transform.parent = targetObject.parent;
        descriptionObject.transform.localPosition = defaultLocalPos;
        descriptionObject.transform.localScale = defaultLocalScale;
        SetText(targetObject.name);
    }
    public void Show(Transform targetObject, string text)
    {
        // For the same target only the text is refreshed; otherwise the label is hidden, moved
        // under the new target's parent with default position and scale, then shown.
        if (targetObject != null && targetObject.Equals(_targetObject))
        {
            SetText(text);
            Show(true);
            return;
        }
        Show(false);
        SetTarget(targetObject);
        SetText(text);
        Show(true);
    }

}
