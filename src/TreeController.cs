/*
 * Drives one tree on the farm grid. SetAndDisplayTree builds a new model from the current
 * TreePlacing selection, while LoadTree restores a saved model and refills per-type data from the
 * TreeItems XML. The TreeModel holds persisted state such as stage, start time and help state;
 * TreeLocal holds sprite names, harvest amounts and durations. Growth runs on Unity Invoke timers:
 * changeSprite repeats every 5 seconds, and checkIfReadyToHarvest raises isReadyToHarv once the
 * time is up. Clicks lead to harvesting, a time-left message or friend-help steps, and most state
 * changes end in SaveTreeData.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

public class TreeController : MonoBehaviour
{
	#region Constants

	/// <summary>
	/// Count of "deeds" items that removing a tree costs. RemoveTree opens a diamond dialog for any
	/// shortfall.
	/// </summary>
	private const int SHOVEL_AMOUNT_FOR_REMOVE_TREE = 2;

	#endregion

	#region Fields

	private ObjectDragController objectDragController;
	private UISprite spriteTree;
	/// <summary>
	/// Persisted model, set by SetAndDisplayTree or LoadTree. Nearly every other method
	/// dereferences it, so one of those two must run first.
	/// </summary>
	private TreeModel tree;
	/// <summary>
	/// Per-type data, created in Awake and filled either from TreePlacing.Current or from the
	/// TreeItems XML.
	/// </summary>
	private TreeLocal treeLocal;
	/// <summary>
	/// Lets RefreshView load the friend's profile image once when help state 2 appears, not on
	/// every frame.
	/// </summary>
	private bool isFriendImageShown;
	public UITexture friendImage;
	public UISprite helpIcon;
	private Camera uiCamera;
	private Animation workingAnim;
	private int spriteTimer;
	private int saveTimer;
	public bool working;
	private Vector3 beginScale;
	private DateTime timeNow;
	private int totalSecondsToComplete;
	public long timeLeftToComplete;
	[HideInInspector]
	public bool isReadyToHarv;
	private bool playSoundOnce;
	private bool isAnimRunning;
	/// <summary>
	/// Lets RefreshView restore the help icon's scale only once after returning from a friend's
	/// farm.
	/// </summary>
	private bool isOnMyfarmcheck;
	/// <summary>
	/// Last sprite name applied. changeSprite compares against it so the sprite and
	/// MakePixelPerfect are not reapplied on every 5-second tick; the empty start makes the first
	/// tick apply.
	/// </summary>
	private string oldSpriteName = string.Empty;
	private string currentSpriteName = " ";
	private int currentFrame = 1;
	public bool doOnce = true;

	#endregion

	#region MonoBehaviour methods
	
	private void Start()
	{
	}
	
	private void Awake()
	{
		// Needs a GameObject named "Camera GameField" and an ObjectDragController on this object,
		// or Awake throws a NullReferenceException.
		uiCamera = GameObject.Find("Camera GameField").GetComponent<Camera>();
		objectDragController = GetComponent<ObjectDragController>();
		// Saves the new position whenever a drag of this tree finishes.
		objectDragController.onDraggingCompleteObject = SaveTreeDataAfterDragging;
		spriteTree = gameObject.GetComponent<UISprite>();
		treeLocal = new TreeLocal();
		workingAnim = gameObject.AddComponent<Animation>();
	}
	
	/// <summary>
	/// Selects the items whose name attribute equals treeName and copies each recognised child
	/// element into treeLocal. Other elements are ignored, and int.Parse throws on non-numeric
	/// text.
	/// </summary>
	private void LoadDataForStoreTreeFromXML(string treeName)
	{
		TextAsset treeFile = Resources.Load("TreeItems") as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(treeFile.text);
		string xPathOfItemToBeLoaded = "/treeItems/item[@name=\'" + treeName + "\']";
		XmlNodeList nodes = doc.SelectNodes(xPathOfItemToBeLoaded);
		foreach(XmlNode node in nodes)
		{
			XmlNodeList elementNodes = node.ChildNodes;
			foreach(XmlNode elementNode in elementNodes) 
			{
				if (elementNode.Name == "level") {
					treeLocal.Level = 1;
				}
				if (elementNode.Name == "spriteName") {
					treeLocal.SpriteName = elementNode.InnerXml;
				} 
				if (elementNode.Name == "iconSpriteName") {
					treeLocal.IconSpriteName = elementNode.InnerXml;
				} 
				if (elementNode.Name == "cashCost") {
					treeLocal.CashCost = int.Parse(elementNode.InnerXml);
				} 
				if (elementNode.Name == "harvestItemName") {
					treeLocal.HarvestItemName = elementNode.InnerXml;
				} 
				if (elementNode.Name == "harvestItemVal1") {
					treeLocal.HarvestValue1 = int.Parse(elementNode.InnerXml);
				} 
				if (elementNode.Name == "harvestItemVal2") {
					treeLocal.HarvestValue2 = int.Parse(elementNode.InnerXml);
				} 
				if (elementNode.Name == "harvestItemVal3") {
					treeLocal.HarvestValue3 = int.Parse(elementNode.InnerXml);
				} 
				if (elementNode.Name == "harvestItemVal4") {
					treeLocal.HarvestValue4 = int.Parse(elementNode.InnerXml);
				}
				if(elementNode.Name == "HoursToComplete")
				{
					treeLocal.UpgradingHoursToComplete = int.Parse (elementNode.InnerXml);
				}
				if(elementNode.Name == "MinutesToComplete")
				{
					treeLocal.UpgradingMinutesToComplete = int.Parse (elementNode.InnerXml);
				}

				if (elementNode.Name == "numberOfSprites") {
					treeLocal.NumberOfSprites = int.Parse(elementNode.InnerXml);
				} 
			}
		}
	}
	
	public TreeModel GetTreeModel()
	{
		return tree;
	}

	//Handling of new tree construction
	public TreeModel SetAndDisplayTree(Vector3 position) {

		// Copies per-type data from the placement selection into treeLocal, which Awake must
		// already have created.
		tree = new TreeModel();
		tree.name = TreePlacing.Current.treeName;
		treeLocal.SpriteName = TreePlacing.Current.spriteName;
		treeLocal.IconSpriteName = TreePlacing.Current.iconSpriteName;
		treeLocal.CashCost = TreePlacing.Current.cashCost;
		treeLocal.HarvestItemName = TreePlacing.Current.harvestItemName;
		treeLocal.HarvestValue1 = TreePlacing.Current.harvestItemVal1;
		treeLocal.HarvestValue2 = TreePlacing.Current.harvestItemVal2;
		treeLocal.HarvestValue3 = TreePlacing.Current.harvestItemVal3;
		treeLocal.HarvestValue4 = TreePlacing.Current.harvestItemVal4;
		treeLocal.UpgradingHoursToComplete = TreePlacing.Current.HoursToComplete;
		treeLocal.UpgradingMinutesToComplete = TreePlacing.Current.MinutesToComplete;
		treeLocal.NumberOfSprites = TreePlacing.Current.numberOfSprites;

        LevelUpManager.getInstance().UpdateTreeList(treeLocal.HarvestItemName);
		tree.treeState = (int)GFConstants.TreeHarvestStages.First;
		tree.startTime = GFUtil.getServerTimeInSeconds();
		// Duration in seconds; for example, 2 hours and 30 minutes give 7200 + 1800 = 9000.
		tree.timeToComplete = TreePlacing.Current.HoursToComplete * 3600 + TreePlacing.Current.MinutesToComplete * 60;
		isReadyToHarv = false;
		tree.depth = GameController.GetMaximumDepth();
		// Must run before positionX and positionY are read below, because it sets the transform
		// and needs tree.depth from the line above.
		DisplayTree(position);
		// The id is the model's client id, which the user's counter keeps unique across sessions.
		tree.treeId = tree.cid;
		gameObject.name = "TreePrefab" + tree.treeId;
		tree.positionX = Convert.ToInt32(transform.localPosition.x);
		tree.positionY = Convert.ToInt32(transform.localPosition.y);
		tree.isFlip = false;

		checkIfReadyToHarvest();
		SaveTreeData(false); 
		scheduleSpriteChange();
		// Schedules the ready check for the moment the growth time ends; the long delay converts
		// implicitly to Invoke's float seconds.
		base.Invoke("checkIfReadyToHarvest", Convert.ToInt64(tree.timeToComplete));
		return tree;
	}
	
	/// <summary>
	/// Turns a screen pixel position into a viewport position clamped to 0..1, then into a world
	/// point through the UI camera. For example, x = 480 on a 960-wide screen gives 0.5, and a drop
	/// off-screen lands on the edge.
	/// </summary>
	void DisplayTree(Vector3 pos) {
		GameObject StoreTreesGameObj = GameObject.Find("StoreTrees");
		transform.parent = StoreTreesGameObj.transform;
		spriteTree.depth = tree.depth;

		//Set at proper position
		pos.x = Mathf.Clamp01(pos.x / Screen.width);
		pos.y = Mathf.Clamp01(pos.y / Screen.height);
		transform.position =  uiCamera.ViewportToWorldPoint(pos);
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50, 0 );
		transform.localScale = Vector3.one;
	}

	//Handling of loading of the existing tree
	public void LoadTree(TreeModel loadTree) {
		// Adopts the saved model, then takes sprite and harvest data from XML by the saved name,
		// since the model carries only per-instance state.
		tree = new TreeModel();
		tree = loadTree;
		//Set parent to store resources container
		GameObject storeTreesGameObject = GameObject.Find("StoreTrees");
		transform.parent = storeTreesGameObject.transform;
		
		gameObject.name = "TreePrefab" + loadTree.treeId;
		LoadDataForStoreTreeFromXML(loadTree.name);
		//Set view properties
		spriteTree.depth = GameController.GetMaximumDepth();
		transform.localPosition = new Vector3((float)loadTree.positionX, (float)loadTree.positionY, 0);
		transform.localScale = Vector3.one;

		// Flip is stored as a 180-degree Y rotation, which SaveTreeData reads back through
		// ConvertRotationValueToBool.
		if(loadTree.isFlip)
		{
			spriteTree.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0)); 
		}
		else{
			spriteTree.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		ShowTree(); 
	}
	
	private void ShowTree() {
		// Starts the repeating sprite update and sets the ready flag from the remaining time. No
		// delayed ready check is scheduled here, so OnClickAction re-checks before acting.
		scheduleSpriteChange();
		timeLeftToComplete = GFUtil.getRemainingTime(Convert.ToInt64 (tree.startTime),Convert.ToInt64 (tree.timeToComplete));
		if (timeLeftToComplete <= 0) {
			isReadyToHarv = true;
		}else{
			isReadyToHarv=false;
		}
	}
	
	public void changeSprite() {
		// Next stage, capped at Fifth.
		int newTreeState = tree.treeState >= (int)GFConstants.TreeHarvestStages.Fifth ? (int)GFConstants.TreeHarvestStages.Fifth : tree.treeState + 1;

		// The dead sprite is used when the next stage would be Fifth without a revival, when help
		// state is 2, or after the final harvest (Fifth + 1). The help icon is toggled only on
		// this path.
		if((newTreeState == (int)GFConstants.TreeHarvestStages.Fifth && !tree.isRevived) || tree.isPutOnHelp == 2 || tree.treeState == (int)GFConstants.TreeHarvestStages.Fifth + 1) {
			currentSpriteName = treeLocal.SpriteName + "_dead";
			if(!oldSpriteName.Equals(currentSpriteName)) {
				spriteTree.spriteName = currentSpriteName;
				oldSpriteName = currentSpriteName;
				spriteTree.MakePixelPerfect();
			}
			
			if(tree.isPutOnHelp == 1) {
				helpIcon.enabled = true;
			} else {
				helpIcon.enabled = false;
			}
			
			return;
		}
		
		// Each sprite covers an equal slice of the duration. With 9000 s and 3 sprites the slice
		// is 3000: 4000 s left gives p = 2 and "_stage_1", 2000 s left gives "_stage_2", 9000 s
		// left gives 0, which is clamped to 1, and 0 s left gives "_final". A zero duration takes
		// the else branch and shows "_final".
		int timeQuantaForSprite = Mathf.CeilToInt ((float)tree.timeToComplete / treeLocal.NumberOfSprites);
		if (timeQuantaForSprite > 0) {
			long n = GFUtil.getRemainingTime (Convert.ToInt64 (tree.startTime), Convert.ToInt64 (tree.timeToComplete));
			int p = Mathf.CeilToInt ((float)n / (float)timeQuantaForSprite);
			int currentQuanta = treeLocal.NumberOfSprites - p;
			if (n > 0) {
				currentSpriteName = treeLocal.SpriteName + "_stage_" + (currentQuanta > 0 ? currentQuanta : 1);
			} else {
				currentSpriteName = treeLocal.SpriteName + "_final";
			}
			
			if(!oldSpriteName.Equals(currentSpriteName)) {
				spriteTree.spriteName = currentSpriteName;
				oldSpriteName = currentSpriteName;
				spriteTree.MakePixelPerfect();
			}
		}
		else{

			currentSpriteName = treeLocal.SpriteName + "_final";
			if(!oldSpriteName.Equals(currentSpriteName)) {
				spriteTree.spriteName = currentSpriteName;
				oldSpriteName = currentSpriteName;
				spriteTree.MakePixelPerfect();
			}
		}
	}
	
	private void scheduleSpriteChange() {
		// Fires once at once and then every 5 seconds. Callers that reschedule cancel the running
		// repeat first.
		InvokeRepeating("changeSprite", 0, 5);
	}
	
	public void UpdateTreeAgainstHelp(string friendId) {
		// Help state 2 together with isRevived is what makes RefreshView show the friend's profile
		// image.
		tree.isPutOnHelp = 2;
		tree.isRevived = true;
		tree.friendId = friendId;
		SaveTreeData();
	}
	
	/// <summary>
	/// Copies position, flip and depth from the view into the model before sending it. isRemove
	/// marks a deletion for both the server and the delta manager.
	/// </summary>
	public void SaveTreeData(bool isRemove = false) {
		Debug.LogError( "Save tree is called for " + tree.treeId + tree.name);
		tree.positionX = Convert.ToInt32(transform.localPosition.x);
		tree.positionY = Convert.ToInt32(transform.localPosition.y);
		tree.isFlip = GFUtil.ConvertRotationValueToBool(spriteTree);
		tree.depth = spriteTree.depth;
		ServerGameManager.getInstance().SaveTree(this.tree, isRemove);
		DeltaManager.sharedDeltaManager().UpdateObject(tree.getMap(), objectType.tree, isRemove);
	}

	/// <summary>
	/// Same as SaveTreeData(false), as a parameterless method that Awake assigns as the drag
	/// completion callback.
	/// </summary>
	public void SaveTreeDataAfterDragging() {
		Debug.LogError( "Save tree is called for " + tree.treeId + tree.name);
		tree.positionX = Convert.ToInt32(transform.localPosition.x);
		tree.positionY = Convert.ToInt32(transform.localPosition.y);
		tree.isFlip = GFUtil.ConvertRotationValueToBool(spriteTree);
		tree.depth = spriteTree.depth;
		ServerGameManager.getInstance().SaveTree(this.tree, false);
		DeltaManager.sharedDeltaManager().UpdateObject(tree.getMap(), objectType.tree, false);
	}
	
	private void OnClick(){			
		PinchController.IsCancelClick = true;
		// On a friend's farm, a click gives help if the tree awaits it and otherwise only shows
		// the tree's name.
		if (GameController.GetGameDataController().IsOnFriend) {
			if(tree.isPutOnHelp == (int)GFConstants.TreePutOnHelpState.State_PutOnHelp){
				FriendHelpOnTree();
			}else{
				GameController.DisplayOnScreenMessage(tree.name, this.transform.position.x, this.transform.position.y);
			}
		}else{


		// Returns early unless the drag controller has flagged a real click.
		if (objectDragController != null && !objectDragController.isOnClickFired) {
			return;
		}
		Hashtable args = iTween.Hash("x", 1.05f, "y", 1.05f, "z", 0f, "time", 0.3f, "easetype", "easeOutBack");
		iTween.ScaleTo(gameObject, args);
		// Scales up to 1.05 over 0.3 s, then back to 1 after a 0.2 s delay.
		args = iTween.Hash("x", 1f, "y", 1f, "z", 0f, "time", 0.3f,"delay", 0.2f, "easetype", "easeOutBack");
		iTween.ScaleTo(gameObject, args);
		StartCoroutine(OnClickAction());
	}
		
	}
	
	private void Update()
	{
		RefreshView();
	}
	
	#endregion
	
	#region Private methods

	/// <summary>
	/// Only the change from not ready to ready restarts the sprite schedule, so the final sprite
	/// shows at once. Once ready, the flag stays set until a harvest, help or revive path clears
	/// it.
	/// </summary>
	public void checkIfReadyToHarvest() {
		timeLeftToComplete = GFUtil.getRemainingTime(Convert.ToInt64 (tree.startTime),Convert.ToInt64 (tree.timeToComplete));
		if (timeLeftToComplete <= 0 && !isReadyToHarv) {
			isReadyToHarv = true;
			CancelInvoke("changeSprite");
			scheduleSpriteChange();
		}
		else{
			if (isReadyToHarv) {
				return;
			}
			isReadyToHarv = false;
			
		}
	}
	
	public void RefreshView() {
		// On a friend's farm, the help icon is visible only in help state 1.
		if (GameController.GetGameDataController ().IsOnFriend) {
			if(tree.isPutOnHelp == 1) {
				helpIcon.transform.localScale = Vector3.one;
			}
			else {
				helpIcon.transform.localScale = Vector3.zero;
			}

			isOnMyfarmcheck = false;
		}
		else{

			if (!isOnMyfarmcheck) {
				isOnMyfarmcheck = true;
				helpIcon.transform.localScale=Vector3.one;
			}
			// Shows the friend's image once per entry into help state 2, and hides it when the
			// state leaves 2.
			if(tree.isPutOnHelp == 2 && tree.isRevived && !isFriendImageShown) {
				isFriendImageShown = true;
				friendImage.enabled = true;
				GFUtil.ShowProfileImage(tree.friendId, friendImage);
			}else if(tree.isPutOnHelp != 2 && isFriendImageShown) {
				isFriendImageShown = false;
				friendImage.enabled = false;
			}	
		}
	}
	
	public void DeleteTree() {
		Destroy(gameObject);
	}

	IEnumerator OnClickAction() {
		PinchController.IsCancelClick = true;
		
		// Refreshes the flag here, because loaded trees have no delayed check scheduled.
		checkIfReadyToHarvest();
		
		if (isReadyToHarv) {
			// A ready tree at stage Forth that has received help is revived and the helper
			// thanked, instead of opening the harvest menu.
			if(tree.treeState == (int)GFConstants.TreeHarvestStages.Forth && 
			   tree.isPutOnHelp == (int)GFConstants.TreePutOnHelpState.State_HelpReceived) {
				ReviveTree();
				SendGiftBoxToHelper();
			}
			else {
				ShowHarvestMenu();
			}
		}else{
			timeLeftToComplete = GFUtil.getRemainingTime(Convert.ToInt64 (tree.startTime),Convert.ToInt64 (tree.timeToComplete));
			// For example, 3725 s left passes 62 minutes to the formatter and appends 3725 % 60 =
			// 5 as "5s".
			GameController.DisplayOnScreenMessage (GFUtil.GetPresentableName(treeLocal.HarvestItemName) +"\n"+ Localization.Get("Time Left") + ": " + MathUtil.ShowProperTimeFormat ((int)timeLeftToComplete / 60) + (int)timeLeftToComplete % 60 + "s", gameObject.transform.position.x, gameObject.transform.position.y);
			GameController.OpenSkipContainer(this);
		}
		yield return null;
	}
	
		//Add times - Used from skip
		public void SpeedUpTreeProduction(){
		// With the start set to 0, the check, sprite update and save below run against that start
		// before both timers are cancelled.
		tree.startTime = 0;
		checkIfReadyToHarvest ();
		changeSprite ();
		SaveTreeData ();		
		CancelInvoke("checkIfReadyToHarvest");
		CancelInvoke("changeSprite");
	}
	
	/// <summary>
	/// Credits count of the harvest item and floats a "+count" icon above the tree.
	/// </summary>
	private void AddTreeItems(int count) {
		GameController.AddData(treeLocal.HarvestItemName, count);
		GameController.MoveOnScreenIcon(new Vector3(transform.position.x, transform.position.y + 0.7f, transform.position.z), new Vector2(0, 0.6f), 2.0f, 0, treeLocal.IconSpriteName, "+ " + count, null);
		AudioBox.PlayAudio("harv_1");
	}
	
	private void ChangeTreeToHelpState() {
		// Stops both timers so the tree keeps its current sprite until help arrives, and clears
		// the ready flag so it cannot be harvested meanwhile.
		CancelInvoke("checkIfReadyToHarvest");
		CancelInvoke("changeSprite");
		if(tree.isPutOnHelp == 1){
			helpIcon.enabled = true;
		}else{
			helpIcon.enabled = false;
		}
		isReadyToHarv = false;
		changeSprite();
		SaveTreeData();
	}
	
	private void ResetTimeAndHarvestAgain() {
		// Starts a new cycle from server time, using the per-type durations.
		tree.startTime = GFUtil.getServerTimeInSeconds();
		tree.timeToComplete = treeLocal.UpgradingHoursToComplete * 3600 + treeLocal.UpgradingMinutesToComplete * 60;
		
		// Cancels the timers of the previous cycle before new ones are scheduled, so none fire
		// twice.
		CancelInvoke("checkIfReadyToHarvest");
		CancelInvoke("changeSprite");
		isReadyToHarv = false;
		checkIfReadyToHarvest();
		SaveTreeData();
		scheduleSpriteChange();
		Invoke("checkIfReadyToHarvest", Convert.ToInt64(tree.timeToComplete));
	}
	
	public void CollectTreeItemsAndSetNextState() {
		// The guard plus clearing the flag prevents a second harvest from a repeated click.
		if(!isReadyToHarv) {
			return;
		}
		isReadyToHarv = false;
		// First and Second pay out and regrow, Third pays out and waits for help, Fifth pays the
		// last amount and moves to the final state, which changeSprite shows as dead.
		switch((GFConstants.TreeHarvestStages)tree.treeState) {
			case GFConstants.TreeHarvestStages.First:
			AddTreeItems(treeLocal.HarvestValue1);
			// Set before ResetTimeAndHarvestAgain, whose save then holds the new stage.
			tree.treeState = (int)GFConstants.TreeHarvestStages.Second;
			ResetTimeAndHarvestAgain();
			break;
			
			case GFConstants.TreeHarvestStages.Second:
			AddTreeItems(treeLocal.HarvestValue2);
			tree.treeState = (int)GFConstants.TreeHarvestStages.Third;
			ResetTimeAndHarvestAgain();
			break;
			
			case GFConstants.TreeHarvestStages.Third:
			AddTreeItems(treeLocal.HarvestValue3);
			tree.treeState = (int)GFConstants.TreeHarvestStages.Forth;
			ChangeTreeToHelpState();
			break;
			
			case GFConstants.TreeHarvestStages.Forth:
			// Nothing is paid here, though the ready flag has already been cleared; revival goes
			// through OnClickAction instead.
			break;
			
			case GFConstants.TreeHarvestStages.Fifth:
			AddTreeItems(treeLocal.HarvestValue4);
			tree.treeState = (int)GFConstants.TreeHarvestStages.Fifth + 1;
			changeSprite();
			SaveTreeData();
			break;
			
		}
	}
	
	private void ShowPopupAnimation() {
		Hashtable args = iTween.Hash("x", 1.05f, "y", 1.05f, "z", 0f, "time", 0.3f, "easetype", "easeOutBack");
		// Scales to 1.05 over 0.3 s with LeanTween, then back to 1 after a 0.2 s delay.
		LeanTween.scale(gameObject,new Vector3(1.05f,1.05f,0),0.3f).setEase(LeanTweenType.easeOutBack);
		args = iTween.Hash("x", 1f, "y", 1f, "z", 0f, "time", 0.3f,"delay", 0.2f, "easetype", "easeOutBack");
		LeanTween.scale(gameObject,new Vector3(1f,1f,0),0.3f).setEase(LeanTweenType.easeOutBack).setDelay(0.2f);
	}
	
	private void ShowHarvestMenu() {
		// Requires a GameObject named "TreeHarvest" carrying a TreeHarvestMenuHandler.
		GameObject menu = GameObject.Find("TreeHarvest");
		TreeHarvestMenuHandler menuHandler = menu.GetComponent<TreeHarvestMenuHandler>();
		menuHandler.ShowHarvestMenu(this.transform.position, (GFConstants.TreeHarvestStages)tree.treeState, this);
	}
	
	private void ResetDragValues() {
		// Clears the placement modes on the shared TreePlacing selection and re-enables grid
		// touches.
		TreePlacing.Current.isHarvesting = false;
		TreePlacing.Current.isHelping = false;
		TreePlacing.Current.isRemoving = false;
		TreePlacing.Current.dragging = false;
		TreePlacing.Current.spriteName = string.Empty;
		GameController.SetDraggableSprite(false);
		GameController.GridMovement.EnableTouches();
	}
	
	public void PutTreeOnHelp() {

		// Help state 1 marks the tree as waiting. Timers stop, the sprite refreshes and harvesting
		// is blocked until a friend helps.
		tree.isPutOnHelp = 1;
		CancelInvoke("checkIfReadyToHarvest");
		CancelInvoke("changeSprite");
		changeSprite();
		isReadyToHarv = false;
		SaveTreeData();
	}
	
	private void SendGiftBoxToHelper() {
		AudioBox.PlayAudio("UnlockedMysteryBox");
		Vector3 position = new Vector3(transform.position.x,transform.position.y + .5f,transform.parent.position.z);
		GFUtil.ShowIconAnimationAtDialogCamera(position,"messageIcon", this.transform);
		GFUtil.ShowTextAnimationAtDialogCamera(this.transform.position,"Thank You Letter Sent!", this.transform);
		// Sends the gift to the friend stored by the help step, then moves to the final help step
		// and saves.
		BoatOrderCloudController.Instance.SendGiftToHelperFriend(GameController.GetUserId(), tree.friendId, GameStateManager.Instance().User.UserName);
		tree.isPutOnHelp = (int)GFConstants.TreePutOnHelpState.State_FinalStep;
		SaveTreeData();
	}
	
	private void FriendHelpOnTree() {

		// Runs on a friend's farm, reporting the help with a URL-escaped name and granting 50
		// experience locally.
		string facebookName=WWW.EscapeURL(GameController.FRIEND_FACEBOOK_NAME);
		TreeCloudController.Instance.CompleteFriendOrder(GameController.GetUserId(), GameController.FRIEND_FACEBOOK_ID,facebookName, tree.treeId);
		tree.isPutOnHelp = (int)GFConstants.TreePutOnHelpState.State_HelpReceived;
		helpIcon.enabled = false;
		AudioBox.PlayAudio("sell");
		GameController.AddData("exp", 50);
		GameController.MoveOnScreenIcon(this.transform.position, new Vector2(0, 1.5f), 4.0f, 0f, "icon_exp", "+" + 50 + " XP", null);
	}
	
	private void ReviveTree() {
		ResetDragValues();
		
		tree.startTime = GFUtil.getServerTimeInSeconds();
		// Starts a fresh cycle at stage Fifth, then follows the same timer sequence as
		// ResetTimeAndHarvestAgain.
		tree.timeToComplete = treeLocal.UpgradingHoursToComplete * 3600 + treeLocal.UpgradingMinutesToComplete*60;
		
		tree.treeState = (int)GFConstants.TreeHarvestStages.Fifth;
		tree.isRevived = true;
		tree.isPutOnHelp = (int)GFConstants.TreePutOnHelpState.State_FinalStep;
		
		CancelInvoke("checkIfReadyToHarvest");
		CancelInvoke("changeSprite");
		isReadyToHarv = false;
		checkIfReadyToHarvest();
		SaveTreeData();
		scheduleSpriteChange();
		Invoke("checkIfReadyToHarvest", Convert.ToInt64(tree.timeToComplete));
	}
	
	#endregion

	private bool IsShovelsAvailable() {
		// True when at least 2 "deeds" are held; for example, 1 deed returns false.
		int shovels = StashManager.getInstance().getItemCount("deeds");
		
		int shovelsRequired = SHOVEL_AMOUNT_FOR_REMOVE_TREE;
		if (shovels >= shovelsRequired) {
			return true;
		}
		
		return false;
	}
	
	IEnumerator FadeOutTreeAndDestroy() {
		spriteTree.alpha = 1;
		// Alpha drops by 0.03 per wait, so about 34 waits pass before it reaches 0 or below. It is
		// then forced to 0 and the object is destroyed a frame later.
		while(spriteTree.alpha > 0) {
			yield return new WaitForSeconds(0.01f);
			spriteTree.alpha -= 0.03f;
		}
		
		spriteTree.alpha = 0;
		yield return null;
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Also runs as the diamond button callback from RemoveTree.
	/// </summary>
	private void RemoveTreeInternally() {
		
		ResetDragValues();
		RemoveTreeFromList();
		// Takes the shovels held; after a diamond payment for the shortfall, that leaves none.
		GameController.AddData("deeds", -SHOVEL_AMOUNT_FOR_REMOVE_TREE);
		AudioBox.PlayAudio("harv_1");
		// Saves with the removal flag before the fade, because the object is destroyed afterwards.
		SaveTreeData(true);
		
		GameController.MoveOnScreenIcon(new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z), new Vector2(0,-0.6f),
		                                2.0f, 0, "icon_shovel_small", "-" + SHOVEL_AMOUNT_FOR_REMOVE_TREE + string.Empty, null);
		StartCoroutine(FadeOutTreeAndDestroy());
	}
	
	public void RemoveTree() {
		if (IsShovelsAvailable()) {
			RemoveTreeInternally();
		} else {
			Hashtable map = new Hashtable();
			int shovels = StashManager.getInstance().getItemCount("deeds");
			
			int shovelsRequired = SHOVEL_AMOUNT_FOR_REMOVE_TREE;
			// For example, holding 1 deed gives a shortfall of 1, which is priced in diamonds and
			// listed as "shovel": "1".
			int diffAmount = shovelsRequired - shovels;
			
			GameController.CompleteForDiamonds.cost = DiamondsManager.GetDiamondsAgainstDeeds(diffAmount);
			
			map.Add("shovel", diffAmount + string.Empty);
			CommonDialogsNs.CommonDialogs.onDiamondsButtonClicked = RemoveTreeInternally;
			GameController.OpenMachineMissingItemsDialog(map);
		}
	}
	
	private void RemoveTreeFromList() {
	}
	
	public bool IsPutOnHelp(){
		// True only in help state 1, when the tree is waiting for help.
		if(tree.isPutOnHelp==1){
			return true;
		}
		return false;
	}
}
