/*
 * Keeps the first scene instance in a static field so static callers can close the panel and fetch
 * a single shared item label, created lazily from a prefab and retargeted on each request. Close
 * and GetInventoryItemLabel dereference _Instance, so Awake or Start must have run before either
 * is called.
 */
using UnityEngine;

public class InventoryItemLabelRef : MonoBehaviour 
{
    public UIGrid[] gridArray;
    public GameObject InventoryItemLabelPrefab;
    private static InventoryItemLabelRef _Instance;

    public static void Close()
    {
        _Instance.closebutton.Close();
    }

    InventoryItemLabel inventoryItemLabelObject;

    /// <summary>
    /// Every target gets the same label object; each call only moves it to objTarget, so a caller
    /// still holding an earlier result sees it retargeted.
    /// </summary>
    public static InventoryItemLabel GetInventoryItemLabel(Transform objTarget)
    {
        if (_Instance.inventoryItemLabelObject == null)
        {
            _Instance.inventoryItemLabelObject = CreateInventoryItemLabel(objTarget, _Instance.InventoryItemLabelPrefab);
        }
        _Instance.inventoryItemLabelObject.SetTarget(objTarget);
        return _Instance.inventoryItemLabelObject;
    }

    public CloseAndScaleButton closebutton;

    private static InventoryItemLabel CreateInventoryItemLabel(Transform objTarget, GameObject prefab)
    {
        // Uses the first UISprite and the first UILocalize found among the new object's children,
        // inactive ones included, and copies the target's tag onto them and onto the root.
        InventoryItemLabel inventoryLabel = new InventoryItemLabel();


        inventoryLabel.descriptionObject = GameObject.Instantiate<GameObject>(_Instance.InventoryItemLabelPrefab);
        UISprite[] backgroundArray = inventoryLabel.descriptionObject.GetComponentsInChildren<UISprite>(true);

        if (backgroundArray != null && backgroundArray.Length > 0)
        {
            inventoryLabel.background = backgroundArray[0];
            inventoryLabel.background.tag = objTarget.tag;
        }

        UILocalize[] labelArray = inventoryLabel.descriptionObject.GetComponentsInChildren<UILocalize>(true);
        if (labelArray != null && labelArray.Length > 0)
        {
            inventoryLabel.label = labelArray[0];
            inventoryLabel.label.tag = objTarget.tag;
        }

        inventoryLabel.descriptionObject.tag = objTarget.tag;
        inventoryLabel.SetTarget(objTarget);
        inventoryLabel.Show(true);
        inventoryLabel.SetText("Not assigned");
        return inventoryLabel;
    }

    /// <summary>
    /// Disabling the panel turns touch input for grid movement back on.
    /// </summary>
    void OnDisable()
    {
        GameController.GridMovement.EnableTouches();
    }

    void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this;
        }
    }

 

    void Start()
    {
        UpdateStorageLimit();
        // Invoke looks the method up by its name string, so renaming EnableUIGridComponent
        // silently stops the grids from being enabled 0.21 seconds after Start.
        Invoke("EnableUIGridComponent", 0.21f);
        if (_Instance == null)
        {
            _Instance = this;
        }
    }

    public static void UpdateStorageLimit()
    {
        Debug.LogWarning("Not implemented!");
    }

    void EnableUIGridComponent()
    {
        for (int i = 0; i < gridArray.Length; i++)
        {
            gridArray[i].enabled = true;
        }
    }
}
