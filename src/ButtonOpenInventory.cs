/*
 * The stash (inventory) button, reachable through a static Instance set in Awake. A click while
 * visiting a friend only shows an on-screen message. Otherwise it opens the inventory once,
 * guarded by the store's inventoryOpen flag, and blocks grid touches.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Open Inventory")]
public class ButtonOpenInventory : MonoBehaviour
{
    public static ButtonOpenInventory Instance;

    string machineName = "Inventory";

    [SerializeField]
    private UIButton button; // for setting native scale

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        NGUITools.AddMissingComponent<GlobalRefreshRetranslator>(gameObject);
    }

    void OnClick()
    {
        if (GameController.GetGameDataController().IsOnFriend)
        {
            GameController.DisplayOnScreenMessage("Stash", transform.position.x, transform.position.y);
        }
        else
        {
            AudioBox.PlayAudio("tap");
            // The flag stops repeated taps from opening a second inventory.
            if (!GameController.TilePlacing.Store.inventoryOpen)
            {
                GameController.OpenInventory();
                GameController.GridMovement.DisableTouches();
                GameController.TilePlacing.Store.inventoryOpen = true;
            }
        }
    }

    private void ShowStash()
    {
        // A stashState of 0 skips loading the barn data.
        if (GameStateManager.Instance().User.stashState == 0)
        {
            return;
        }
        LoadBarnStorageData();
    }

    public void DoSaveToPrefs()
    {
        string prefPrefix = "GanjaFarm_InvData_" + machineName + "_";
        // Position and rotation are cast to int, so fractions are dropped before saving.
        PlayerPrefs.SetInt(prefPrefix + "positionX", (int)gameObject.transform.localPosition.x);
        PlayerPrefs.SetInt(prefPrefix + "positionY", (int)gameObject.transform.localPosition.y);
        PlayerPrefs.SetInt(prefPrefix + "rotationY", (int)gameObject.transform.eulerAngles.y);
    }

    private void LoadBarnStorageData()
    {
        BarnData.PopulateBarnData();
    }

    public void RefreshBarnImage()
    {
    }
}
