/*
 * Shows one reward entry on the level-up or user-stats screen. SetLevelUpItemModel stores the
 * model, sets the icon and sets the badge text. Start finds the shared LevelUpDescription by tag.
 * Pressing the entry shows its name in that description, and releasing or dragging hides it again.
 */
using UnityEngine;

public class LevelUpItem : MonoBehaviour {
	
	public UILabel itemLabel;
	public UISprite itemImage;
	public UIDragScrollView friendScrollView;
	
	private LevelUpItemModel levelUpItemModel;
	private LevelUpDescription description;
	
	/// <summary>
	/// On the level-up screen this also grants a default stock for a few named items; the
	/// user-stats screen grants nothing.
	/// </summary>
	public void SetLevelUpItemModel(LevelUpItemModel itemModel, bool isUserStats = false)
	{
		levelUpItemModel = itemModel;
		if (!isUserStats)
			AssignDefaultQuantity(itemModel.name);
		SetValues(isUserStats);
	}

	private void SetValues(bool isUserstats = false)
	{
		itemImage.spriteName = levelUpItemModel.image;
		itemImage.MakePixelPerfect();

		if (isUserstats)
		{
			itemLabel.text = string.Empty;
			return ;
		}

		// For a positive quantity, fields always show "+9" and crops, products and machines show
		// "New!". Other types show the quantity, so a decoration with quantity 5 shows "+5". A
		// quantity of zero or less always shows "New!".
		if(levelUpItemModel.quantity> 0)
		{
			if (levelUpItemModel.type.Equals(GFConstants.ItemType.Field.ToString()))
			{
				itemLabel.text = "+9";
			}
			else if(levelUpItemModel.type.Equals(GFConstants.ItemType.Crop.ToString()) || levelUpItemModel.type.Equals(GFConstants.ItemType.Product.ToString())||levelUpItemModel.type.Equals(GFConstants.ItemType.Machine.ToString()))
			{
				itemLabel.text = "New!";
			}
			else
			{
				itemLabel.text = "+" +levelUpItemModel.quantity;
			}
		}
		else
		{
			itemLabel.text = "New!";
		}
	}

	public void MouseDown()
	{
		// The name shown depends on the type: decorations use the raw name, machines go through
		// GetMachineName, fields use the fixed word "Fields", and everything else uses the
		// presentable name.
		if (levelUpItemModel.type.Equals(GFConstants.ItemType.Decoration.ToString()))
		{
            description.SetDescription(levelUpItemModel.name);
		}
		else if (levelUpItemModel.type.Equals(GFConstants.ItemType.Machine.ToString()))
		{
			description.SetDescription(GFUtil.GetMachineName(levelUpItemModel.name));
		}
		else if (levelUpItemModel.type.Equals(GFConstants.ItemType.Field.ToString()))
		{
			description.SetDescription("Fields");
		}
		else 
		{
			description.SetDescription(GFUtil.GetPresentableName(levelUpItemModel.name));
		}
		
		// The description is placed at this entry's local position, within its parent's transform.
		description.ShowDescription(this.transform.localPosition,transform.parent.transform);

		// A punch of 0.7 on x and y over one second gives visual feedback for the tap.
		iTween.PunchScale(this.gameObject,new Vector3(0.7f,0.7f,0f),1f);
        Debug.Log("level up item is clicked");
	}

	public void MouseUp()
	{
		description.HideDescription();
	}

	public void OnDragging()
	{
		description.HideDescription();
	}

	private void MakeSpriteAdjustments()
	{
		itemImage.MakePixelPerfect();
	}

	/// <summary>
	/// The description is looked up only once, here; MouseDown, MouseUp and OnDragging all rely on
	/// it.
	/// </summary>
	void Start()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("LevelUpDescription");
		
		if(obj != null)
		{
			description = obj.GetComponent<LevelUpDescription>();
		}
	}

	private void AssignDefaultQuantity(string itemName)
	{
		// The match is exact and case-sensitive.
		if( itemName.Equals("grain") 
		   || itemName.Equals("shroomy") 
		   || itemName.Equals("steviewonder") 
		   || itemName.Equals("dutchpassion"))
		{
			// Each of these items grants 150 units every time the level-up reward is shown.
			GameController.AddData(itemName,150);
		}
	}
}
