/*
 * Shows the shared wheel list as twelve item views, one under each slot transform. Awake creates
 * the views in slot order from WheelManager's current list. Five seconds later it registers
 * RefreshWheelItems as the manager's callback, so later rebuilds update those same views instead
 * of creating new ones.
 */
using UnityEngine;

using System.Collections;

public class WheelView : MonoBehaviour
{
    [SerializeField] private Transform[] wheelItemsTransform;
    [SerializeField] private GameObject wheelItemPrefab;
    ArrayList listOfWheelItemsForRefresh;

    void Awake()
    {
        listOfWheelItemsForRefresh = new ArrayList();
        Invoke("SetRefreshDelegate", 5f);
        PopulateWheelItems();
    }

    void SetRefreshDelegate()
    {
        // Assigning rather than adding makes this view the callback's only listener.
        WheelManager.onRefreshItems = RefreshWheelItems;
    }

    void OnDestroy()
    {
        // On teardown, switches off the Camera and UICamera on the object tagged DialogCamera.
        GameObject obj = GameObject.FindWithTag("DialogCamera");
        if (obj != null)
        {
            obj.GetComponent<Camera>().enabled = false;
            obj.GetComponent<UICamera>().enabled = false;
        }
    }

    void PopulateWheelItems()
    {
        int wheelItemCounter = 0;
        // Draws nothing unless there are exactly 12 entries, one per slot transform.
        if (WheelManager.getInstance().wheelList != null && WheelManager.getInstance().wheelList.Count == 12)
        {
            foreach (WheelItemModel wheelItemModel in WheelManager.getInstance().wheelList)
            {
                AddItem(wheelItemModel, wheelItemCounter++);
            }          
        }
        else
        {
            Debug.LogError("Wheel items are not 12" + WheelManager.getInstance().wheelList.Count);
        }
    }

    void RefreshWheelItems()
    {
        int wheelItemCounter = 0;
        if (WheelManager.getInstance().wheelList != null && WheelManager.getInstance().wheelList.Count == 12)
        {
            foreach (WheelItemModel wheelItemModel in WheelManager.getInstance().wheelList)
            {
                UpdateItem(wheelItemModel, wheelItemCounter++);
            }
        }
        else
        {
            Debug.LogError("Wheel items are not 12" + WheelManager.getInstance().wheelList.Count);
        }
    }

    void UpdateItem(WheelItemModel itemModel, int itemNumber)
    {
        // Relies on AddItem having stored the views in slot order: index 3 is the view under
        // wheelItemsTransform[3].
        WheelItemView itemView = (WheelItemView)listOfWheelItemsForRefresh[itemNumber];
        if (itemView != null)
        {
            itemView.SetWheelItemModel(itemModel);
        }
    }

    void AddItem(WheelItemModel itemModel, int itemNumber)
    {
        
        // Only slots 0 to 11 are filled. Each view is parented to its slot with its local
        // transform reset, so it sits exactly on the slot.
        if (itemNumber >= 0 && itemNumber <= 11)
        {
            GameObject obj = Instantiate(wheelItemPrefab) as GameObject;
            if (obj != null)
            {
                obj.transform.parent = wheelItemsTransform[itemNumber];
                obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                WheelItemView itemView = obj.GetComponent<WheelItemView>();
                itemView.SetWheelItemModel(itemModel);

                listOfWheelItemsForRefresh.Add(itemView);
            }
        }
    }

    /// <summary>
    /// Turns the SphereCollider on each slot on or off, which decides whether raycasts can hit the
    /// slots.
    /// </summary>
    public void EnableRaycastColliders(bool val)
    {
        foreach(Transform t in wheelItemsTransform)
        {
            t.GetComponent<SphereCollider>().enabled = val;
        }
    }
}
