/*
 * The errand boy's item picker. During Awake it creates one prefab instance for each item in the
 * manager's list, before Start locates the controller by tag and starts the countdown. Picking an
 * item sends its model to the search button and shows the item's name and sprite with an elastic
 * scale-up. Grid touches are disabled one second after creation. When the view is destroyed, the
 * dialog camera's Camera and UICamera are switched off.
 */
using System.Collections;
using UnityEngine;

public class ErrandBoyView : MonoBehaviour
{

	[SerializeField]
	private GameObject errandBoyItemPrefab;

	[SerializeField]
	private Transform errandBoyItemParent;

    [SerializeField]
    private UILabel remainingTime;

    private long remaingTimeInSeconds;

    [SerializeField]
    private UISprite selectedItem;

    [SerializeField]
    private UILabel itemName;

    [SerializeField]
    private ErrandBoySearchButton errandBoySearchButton;

    private ErrandBoyController errandBoyController;


    void Awake()
    {
        // Awake runs before Start, so the items are built from whatever errandBoyItemList holds at
        // that moment, which is empty unless PopulateErrandBoyData has already run.
        PopulateLevelUpItems();
        // Delayed by one second rather than called immediately.
        Invoke("DisableTouches", 1f);
    }

    // Use this for initialization
    void Start ()
    {
        GameObject objController = GameObject.FindGameObjectWithTag("ErrandBoyController");

		if (objController != null)
		{
            errandBoyController = objController.GetComponent<ErrandBoyController>();
            ShowRemainingTime();
		}
        else
        {
            Debug.LogError("Check tag ErrandBoyController");
        }
		
	}

    private void DisableTouches()
    {
        GameController.GridMovement.DisableTouches();
    }

    void OnDestroy()
    {
        GameObject child = GameObject.FindWithTag("DialogCamera");
        // If no object is tagged DialogCamera, destruction leaves all cameras unchanged.
        if (child != null) {
            child.GetComponent<Camera>().enabled = false;
            child.GetComponent<UICamera>().enabled = false;
        }
    }

    private void PopulateLevelUpItems()
    {
        if (ErrandBoyManager.getInstance().errandBoyItemList != null)
        {
            foreach (ErrandBoyItemModel model in ErrandBoyManager.getInstance().errandBoyItemList)
            {
                AddItem(model);
            }
        }
        else
        {
            Debug.LogError("Level up items list is null");
        }
    }


    public void SetSelectedItem(ErrandBoyItemModel modelitem)
    {
        errandBoySearchButton.SetSearchItemModel(modelitem);

        itemName.text = GFUtil.GetPresentableName(modelitem.name);

        selectedItem.spriteName = modelitem.image;
        selectedItem.MakePixelPerfect();

        // The sprite starts at half size after MakePixelPerfect so that the tween below can grow
        // it to 0.9 over one second.
        selectedItem.transform.localScale = new Vector3 (0.5f , 0.5f , 1);
        selectedItem.enabled = true;

        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", 0.9f);
        hashtable.Add("y", 0.9f);
        hashtable.Add("z", 0.9f);
        hashtable.Add("time", 1);
        hashtable.Add("easetype", "easeOutElastic");
        iTween.ScaleTo(selectedItem.gameObject, hashtable);
    }


    private void AddItem(ErrandBoyItemModel itemModel)
    {
        GameObject errandBoyItemClone = GameObject.Instantiate(errandBoyItemPrefab) as GameObject;

        if (errandBoyItemClone != null)
        {
            // Assigning the parent keeps the world transform, so local scale and position are
            // reset to place the clone at the parent's origin at unit scale.
            errandBoyItemClone.transform.parent = errandBoyItemParent;
            errandBoyItemClone.transform.localScale = Vector3.one;
            errandBoyItemClone.transform.localPosition = Vector3.zero;
            
            ErrandBoyItem errandBoyItem = errandBoyItemClone.GetComponent<ErrandBoyItem>();

            // Gives each item its model along with this view.
            errandBoyItem.SetErrandBoyItemModel(itemModel, this);
            
        }
    }

    private void ShowRemainingTime()
    {
        // Same countdown as the search view: whole seconds until the saved time, updated every
        // second and stopping at zero.
        long timeSaved = errandBoyController.GetSavedTime();
        long currentTime = GFUtil.GetServerTime().Ticks;

        if (currentTime < timeSaved) {
            timeSaved = timeSaved - currentTime;

            long remaingSeconds = timeSaved / System.TimeSpan.TicksPerSecond;
            remaingTimeInSeconds = remaingSeconds;

            InvokeRepeating ("SetRemainingTimeText", 0, 1.0f);
        } else {
        }

    }

    private void SetRemainingTimeText()
    {
        if (remaingTimeInSeconds > 0)
        {
            remainingTime.text = MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
            remaingTimeInSeconds--;
        }
    }
	
}
