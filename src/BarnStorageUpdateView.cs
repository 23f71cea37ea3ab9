/*
 * Shows barn capacity text and a pointer whose x-position tracks the fill percentage, or a plain
 * "Stash" label with the upgrade button and bar hidden while the stash is not built yet.
 */
using UnityEngine;

public class BarnStorageUpdateView : MonoBehaviour
{
    [SerializeField] private UILabel barnLimitText = null;
    [SerializeField] private Transform transPointer = null;
    [SerializeField] private CloseAndScaleButton closeAndScaleButton;
    [SerializeField] private GameObject upgradeButton = null;
    [SerializeField] private GameObject limitBar = null;


    void Start(){
        if(GameStateManager.Instance().User.stashState != GFConstants.StashState.NotBuiltYet)
        {
            RefreshStorageLimit();
        }
        else
        {
            upgradeButton.SetActive(false);

            barnLimitText.text = "Stash";
            limitBar.SetActive(false);
        }
    }

    public void RefreshStorageLimit()
    {
        barnLimitText.text = BarnData.GetTextForLabel();
        float percent = BarnData.GetPercent();
        Vector3 newLocalPos = transPointer.localPosition;
        // Maps percent linearly onto -10 to 145: 0 gives -10, 0.5 gives 67.5 and 1 gives 145.
        newLocalPos.x = -10 + (155 * percent);
        transPointer.localPosition = newLocalPos;
    }

    public void CloseInventory()
    {
        closeAndScaleButton.Close();
    }
}
