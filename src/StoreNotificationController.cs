/*
 * Shows a badge with the number of newly unlocked store items and hides it when that number is
 * zero. The number is the sum of LevelUpManager's crop, decoration, machine and tree unlock lists.
 * Start registers the instance and a GlobalRefreshRetranslator, then computes the badge once;
 * DoReadFromPrefs and ShowNotification recompute it.
 */
using UnityEngine;

public class StoreNotificationController : MonoBehaviour, IGlobalRefreshReceiver
{
    [SerializeField]
    private GameObject notificationObject;

    [SerializeField]
    private UILabel notificationLabel;

    public static StoreNotificationController instance;

    private void Start()
    {
        StoreNotificationController.instance = this;
        // Adds the component only if the object lacks one.
        NGUITools.AddMissingComponent<GlobalRefreshRetranslator>(base.gameObject);
        this.DoReadFromPrefs();
    }

    public void DoReadFromPrefs()
    {
        this.ShowNotification();
    }

    public void ShowNotification()
    {
        this.CalculateNewItemsCount();
    }

    private void CalculateNewItemsCount()
    {
        // Example: 2 crops and 1 tree unlocked give 3, shown as "3".
        int unlockedCount = LevelUpManager.getInstance().unlockedCrops.Count + LevelUpManager.getInstance().unlockedDecorations.Count + LevelUpManager.getInstance().unlockedMachines.Count + LevelUpManager.getInstance().unlockedTrees.Count;
        if (unlockedCount > 0)
        {
            this.notificationLabel.text = unlockedCount + string.Empty;
            this.notificationObject.SetActive(true);
        }
        else
        {
            this.notificationObject.SetActive(false);
        }
    }
}
