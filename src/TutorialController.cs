/*
 * Drives a staged first-play tutorial: an intro dialog, harvesting weed fields, seeding empty
 * fields, then meeting a customer, after which menus and tiles are unlocked. A TutorialStart
 * notification reads the saved stage from GameStateManager and, at stage 1, opens the intro. Each
 * later step is triggered by a dialog close callback, an iTween oncomplete message, a delayed
 * Invoke, or Update polling the tile counters that other code raises. currentState is the shared
 * progress value that all of these read and bump, and the static isTutorialActive flag and cached
 * tController let other classes query the tutorial.
 */
using System.Collections;
using UnityEngine;
using _SysNs;

public class TutorialController : GlobalNotificationListener {

	/// <summary>
	/// Tile and menu colliders are switched off in Awake and back on only in TutorialComplete,
	/// which keeps normal tile and menu input blocked while the tutorial runs.
	/// </summary>
	[SerializeField] private BoxCollider[] tilesCollider;
	[SerializeField] private BoxCollider[] menusCollider;
	[SerializeField] private GameObject step1Colliders;
	[SerializeField] private GameObject step2Colliders;
	[SerializeField] private GameObject customerColliders;
	[SerializeField] private GameObject pointingArrow;
	[SerializeField] private GameObject tutorialDescription;
	[SerializeField] private UILabel tutorialDescriptionText;
	[SerializeField] private UISprite customerSprite;
	[SerializeField] private TileController[] tileController;

	public Vector3 arrowPositionStep2;
	public Vector3 tutorialDescriptionPosition;
	public Vector3 tutorialDescriptionPosForCustomer;
	public Vector3 arrowPositionAtTopOfStore;
	public Vector3 arrowPositionAtCustomer;

	public delegate void OnCustomerPopup ();
	/// <summary>
	/// Assigned from outside this class; CustomerIntroClosed invokes it when the customer dialog
	/// closes.
	/// </summary>
	public OnCustomerPopup onCustomerPopup;

	/// <summary>
	/// Filled by GetTutorialController on its first successful tag lookup.
	/// </summary>
	public static TutorialController tController;
	[HideInInspector] public static bool isTutorialActive = true;

	/// <summary>
	/// Raised by other code through IncreaseTotalHarvestedTiles and IncreaseTotalSeededTiles;
	/// Update advances once a counter passes 8, that is, at the ninth tile.
	/// </summary>
	private int totalHarvestTiles = 0;
	private int totalSeedTiles = 0;

	public enum TutorialSteps{
		Intro = 1,
		Harvesting,
		Seeding,	
	}
	// Seeding + 1: the seed-dragging state (see Step3Completed); the arrow hides while a seed is dragged.
	public enum TutorialStates { GROWIMG = (int)TutorialSteps.Seeding + 1 }
	// While harvesting, a just-emptied tile must not open the store.
	public static class TUTORIAL_STEP { public const int COMPLETE_CROP = (int)TutorialSteps.Harvesting; }

	/// <summary>
	/// Progress value: 1 is intro, 2 is harvesting, 3 is waiting for the seeding dialog, 4 is
	/// seeding, and 5 is customer or finished. The step methods and SeedTilesDone each add one and
	/// Update compares against it, so these increments must stay in this order.
	/// </summary>
	private int currentState = (int)TutorialSteps.Intro;
	private string HarvestMessage = "Tap a weed field and press the sickle. Then harvest by dragging it accross the weed.";
	private string SeedMessage = "Tap an empty field. Then drag weed over the fields to plant the seeds.";
	private string CustomerMessage = "Another visitor! Better ask what's on his mind.";

	/// <summary>
	/// Locks normal input as soon as the object wakes, leaving only the first-step colliders active
	/// and the customer hidden until the customer step.
	/// </summary>
	void Awake(){
		EnableMenuButtons (false);
		EnableTiles (false);

		//Enable Tutorial Collider;
		step1Colliders.SetActive (true);
		customerSprite.enabled = false;
	}

	protected override void OnNotification (GlobalNotifier.NotificationId id)
	{
		switch (id)
		{
		case GlobalNotifier.NotificationId.TutorialStart:
			DoReadFromPrefsMine ();
			break;
		case GlobalNotifier.NotificationId.TutorialComplete:
			TutorialComplete();
			break;
		default:
			break;
		
		}
	}

	protected override void Start(){
		// Casting the Vector2 sets z to 0; the camera starts here, and MoveCameraTowardsFields
		// later tweens it from this spot.
		GameController.GridMovement.sceneCamera.gameObject.transform.localPosition = (Vector3)new Vector2 (450f, -428f);
		base.Start ();
	}

	public void DoReadFromPrefsMine(){
		// Stages above 3 were already completed inside GetTutorialStepFromPrefs and match no case.
		switch(GetTutorialStepFromPrefs()){
		case (int)TutorialSteps.Intro: 
			isTutorialActive  = true;
			ShowIntroPopup (); 
			ShowTutorialTiles();
			// true marks the start of the tutorial; CustomerActionDone posts false at its end.
			FacebookEventsController.Instance.PostTutorialEvent(true);
			break;

		case (int)TutorialSteps.Harvesting: 
			isTutorialActive = true;
			ShowHarvestingPopup();
			break;

		case (int)TutorialSteps.Seeding: 
			isTutorialActive = true;
			ShowSeedingPopup();
			break;
		}
	}

	
	private void ShowIntroPopup()
	{
		// The cast yields null if the resource is missing, which skips the setup but still removes
		// the loading screen below.
		GameObject obj = Instantiate(Resources.Load("Tutorial/TutorialStep1")) as GameObject;
		if (obj != null)
		{
			//Adding the delegate on close button of popup...
			TutorialCloseAndScale tutorialCloseAndScaleObj = obj.GetComponentInChildren<TutorialCloseAndScale>();
			// Closing the intro advances to harvesting and starts the camera pan.
			tutorialCloseAndScaleObj.onDialogClose = Step1Completed;
			
			//For Making the canvas camera(Dialog Camera) active
			GameObject dialogCameraObj = GameObject.FindWithTag("DialogCamera");
			dialogCameraObj.GetComponent<Camera>().enabled = true;
			dialogCameraObj.GetComponent<UICamera>().enabled = true;

			//For attaching the dialog Prefab to canvas...
			obj.transform.parent = dialogCameraObj.transform;
			// Setting parent keeps the world transform, so scale and position are reset to sit the
			// dialog at the dialog camera's origin.
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}

		DeleteIfStillLoadingVisible();
	}



	/// <summary>
	/// Finds a leftover loading screen by tag and has its LoadGameScene remove it; does nothing if
	/// none exists.
	/// </summary>
	private void DeleteIfStillLoadingVisible(){
		GameObject obj = GameObject.FindGameObjectWithTag ("LoadingGameStart");
		if (obj != null) {
			obj.GetComponent<LoadGameScene>().DestoryLoading();
		}
		
	}

	private void ShowTutorialCompletePopup()
	{
		GameObject obj = Instantiate(Resources.Load("Tutorial/TutorialCompletePopup")) as GameObject;
		if (obj != null)
		{
			//For Making the canvas camera(Dialog Camera) active
			GameObject dialogCameraObj = GameObject.FindWithTag("DialogCamera");
			dialogCameraObj.GetComponent<Camera>().enabled = true;
			dialogCameraObj.GetComponent<UICamera>().enabled = true;
			
			//For attaching the dialog Prefab to canvas...
			obj.transform.parent = dialogCameraObj.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
	}
	

	public void ShowCustomerPopup()
	{
		// Blocks grid touches while the customer dialog is open.
		GameController.GridMovement.DisableTouches();
		GameObject obj = Instantiate(Resources.Load("Tutorial/TutorialCustomer")) as GameObject;
		if (obj != null)
		{
			//Adding the delegate on close button of popup...
			TutorialCloseAndScale tutorialCloseAndScaleObj = obj.GetComponentInChildren<TutorialCloseAndScale>();
			tutorialCloseAndScaleObj.onDialogClose = CustomerIntroClosed;
			
			//For Making the canvas camera(Dialog Camera) active
			GameObject dialogCameraObj = GameObject.FindWithTag("DialogCamera");
			dialogCameraObj.GetComponent<Camera>().enabled = true;
			dialogCameraObj.GetComponent<UICamera>().enabled = true;
			
			//For attaching the dialog Prefab to canvas...
			obj.transform.parent = dialogCameraObj.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
	}

	private void CustomerIntroClosed(){
		onCustomerPopup ();
	}


	//Last Tutorial and going to complete the tutorial
	public void CustomerActionDone(){
		ShowTutorialCompletePopup();
		TutorialComplete ();
		FacebookEventsController.Instance.PostTutorialEvent(false);
	}

	private void Step1Completed()
	{
		// 1 becomes 2, so Update starts watching the harvest counter.
		currentState += 1;
		MoveCameraTowardsFields ();
	}

	private void Step2Completed(){
		// Called from HarvestTilesDone; 2 becomes 3, which stops Update from re-running the
		// harvest check, while seeding polling waits for 4.
		currentState += 1;
		tutorialDescription.SetActive (false);
	}

	private void Step3Completed(){
		tutorialDescription.SetActive (true);
		tutorialDescriptionText.text = SeedMessage;
		// 3 becomes 4, the state in which Update polls the seed counter.
		currentState += 1;
		ShowArrowAtStep3OnStore ();
	}

	private void Step4Completed(){
		ShowPointingArrow (false);
		tutorialDescription.SetActive (false);
		tutorialDescriptionText.text = string.Empty;
	}

	private void MoveCameraTowardsFields(){
		Hashtable ht = new Hashtable();
		ht.Add("islocal", true);
		ht.Add("x",281);
		ht.Add("y",-516);
		ht.Add("time", 2);
		// iTween sends this method name as a message to oncompletetarget after the 2 s pan, so
		// renaming ShowHarvestingTutorial silently breaks the chain.
		ht.Add("oncomplete", "ShowHarvestingTutorial");
		ht.Add("oncompletetarget", this.gameObject);
		ht.Add("easetype", iTween.EaseType.easeOutSine);
		iTween.MoveTo(GameController.GridMovement.sceneCamera.gameObject, ht);
	}

	private void MoveCameraTowardsCustomer(){
		Hashtable ht = new Hashtable();
		ht.Add("islocal", true);
		ht.Add("x",800);
		ht.Add("y",-195);
		ht.Add("time", 2);
		// Uses the same message mechanism: after the 2 s pan ShowArrowAtCustomer runs, then waits
		// 2.8 s more, so the arrow appears about 4.8 s after the pan starts.
		ht.Add("oncomplete", "ShowArrowAtCustomer");
		ht.Add("oncompletetarget", this.gameObject);
		ht.Add("easetype", iTween.EaseType.easeOutSine);
		iTween.MoveTo(GameController.GridMovement.sceneCamera.gameObject, ht);		
		ShowPointingArrow (false);
	}

	private void ShowArrowAtStep2(){
		GameController.GridMovement.EnableTouches ();
		step2Colliders.SetActive (true);

		//Adjusting the position....
		pointingArrow.transform.localPosition = arrowPositionStep2;
		tutorialDescription.SetActive (true);
		ShowPointingArrow (true);
		Hashtable ht = new Hashtable ();
		ht.Add ("islocal", true);
		// Bobs the arrow 40 units up and back over 0.7 s per leg; for example, from y 100 it loops
		// between 100 and 140.
		ht.Add ("y", pointingArrow.transform.localPosition.y + 40f);
		ht.Add ("time", 0.7f);
		ht.Add ("looptype", iTween.LoopType.pingPong);
		ht.Add ("easetype", "linear");
		iTween.MoveTo (pointingArrow, ht);
			
	}

	private void ShowHarvestingPopup(){
	}
	private void ShowSeedingPopup(){
	}

	private int GetTutorialStepFromPrefs(){
		// Loads the saved stage into currentState; anything above 3 counts as a finished tutorial
		// and goes straight to completion.
		currentState = GameStateManager.Instance().User.TutorialStage;
		if(currentState>3)
		{
		isTutorialActive= false;
			TutorialComplete();
		}
		
		GameStateManager.Instance().User.TutorialStage = 5;
		return currentState;
	}

	public int GetCurrentState(){
		return currentState;
	}

	private void SetTutorialStepFromPrefs(int state){
		GameStateManager.Instance().User.TutorialStage = state;
		// Reports the user object as changed to DeltaManager after writing the stage.
		DeltaManager.sharedDeltaManager().UpdateObject("", objectType.user);
		currentState = state;
	}

	private void ShowHarvestingTutorial(){
		GameController.GridMovement.DisableTouches ();
		// Sets a PlayerPrefs flag, then loads the harvesting scene additively on top of this one.
		PlayerPrefs.SetInt ("isHarvestTutorialShown", 1);
		Application.LoadLevelAdditive ("HarvestingTutorial");
		// The additive load finishes later, so hooking the scene's dialog waits 5 s; if the tagged
		// scene object isn't found by then, no callback is attached and ShowArrowAtStep2 doesn't
		// run.
		Invoke ("SetClickCallBack", 5f);
	}

	private void SetClickCallBack(){
		tutorialDescriptionText.text = HarvestMessage;
		step1Colliders.SetActive (false);
		GameObject obj = GameObject.FindGameObjectWithTag ("HarvestingTutorialScene");
		if (obj != null) {
			TutorialCloseAndScale tutorialCloseAndScaleObj = obj.GetComponentInChildren<TutorialCloseAndScale> ();
			if(tutorialCloseAndScaleObj!=null){
				// Closing the harvesting instructions enables touches and points the arrow at the
				// fields.
				tutorialCloseAndScaleObj.onDialogClose = ShowArrowAtStep2;
			}
		}
	}
	
	private void SetClickCallBackForSeeding(){
		GameObject obj = GameObject.FindGameObjectWithTag ("SeedingTutorialScene");
		if (obj != null) {
			TutorialCloseAndScale tutorialCloseAndScaleObj = obj.GetComponentInChildren<TutorialCloseAndScale> ();
			if(tutorialCloseAndScaleObj!=null){
				// Closing the seeding instructions advances to 4 and points the arrow at the
				// store.
				tutorialCloseAndScaleObj.onDialogClose = Step3Completed;
			}
		}
	}

	private void ShowArrowAtStep3OnStore(){
		GameController.GridMovement.EnableTouches ();
		step2Colliders.SetActive (true);
		//Adjusting the position....
		pointingArrow.transform.localPosition = arrowPositionAtTopOfStore;
		pointingArrow.SetActive (true);

		Hashtable ht = new Hashtable ();
		ht.Add ("islocal", true);
		ht.Add ("y", pointingArrow.transform.localPosition.y + 40f);
		ht.Add ("time", 0.7f);
		ht.Add ("looptype", iTween.LoopType.pingPong);
		ht.Add ("easetype", "linear");
		iTween.MoveTo (pointingArrow, ht);
	}

	public void ShowPointingArrow(bool isShow){
		pointingArrow.SetActive (isShow);
	}

	public static TutorialController GetTutorialController(){
		// Lazy tag lookup; if no tagged object exists it returns null and tries again on the next
		// call.
		if (tController == null) {
			GameObject obj = GameObject.FindGameObjectWithTag("TutorialController");
			if(obj!=null){
				tController = obj.GetComponent<TutorialController>();
			}
		}

		return tController;
	}

	public void IncreaseTotalHarvestedTiles(){
		totalHarvestTiles++;
	}

	public void IncreaseTotalSeededTiles(){
		totalSeedTiles++;
	}

	private void StartCustomerTutorial(){
		customerSprite.enabled = true;
		// Both components are expected on the customer sprite's own GameObject.
		CustomerMovement cMovement = customerSprite.gameObject.GetComponent<CustomerMovement>();
		CustomerAnimation cAnimation = customerSprite.gameObject.GetComponent<CustomerAnimation> ();
		cMovement.AddItweenForWalk ();
		cAnimation.PlayWalkingAnimation (true);
		MoveCameraTowardsCustomer ();
	}

	private void ShowArrowAtCustomer()
	{
		ShowPointingArrow (false);
		Invoke ("ShowArrowAtCustomerAfterTime", 2.8f);
	}

	private void ShowArrowAtCustomerAfterTime()
	{
		CustomerAnimation cAnimation = customerSprite.gameObject.GetComponent<CustomerAnimation> ();
		cAnimation.PlayWalkingAnimation (false);

		GameController.GridMovement.EnableTouches ();
		step1Colliders.SetActive (false);
		step2Colliders.SetActive (false);
		// Only the customer colliders stay active, so taps are steered to the customer.
		customerColliders.SetActive (true);

		ShowPointingArrow (true);
		//Removing the itween.....
		var arrowItween = pointingArrow.GetComponent<iTween> ();
		if (arrowItween != null) {
			Destroy (arrowItween);
		}
		
		pointingArrow.transform.localPosition = arrowPositionAtCustomer;
		tutorialDescriptionText.text = CustomerMessage;
		tutorialDescription.SetActive (true);

		Hashtable ht = new Hashtable ();
		ht.Add ("islocal", true);
		ht.Add ("y", pointingArrow.transform.localPosition.y + 40f);
		ht.Add ("time", 0.7f);
		ht.Add ("looptype", iTween.LoopType.pingPong);
		ht.Add ("easetype", "linear");
		iTween.MoveTo (pointingArrow, ht);
	}
	
	private void TutorialComplete(){
		Debug.LogError ("Tutorial is completed ");
		customerSprite.enabled = true;
		// Seeding + 2 is 5, above the 3 that GetTutorialStepFromPrefs treats as finished, so later
		// starts skip the tutorial.
		SetTutorialStepFromPrefs ((int)TutorialSteps.Seeding + 2);
		ShowPointingArrow (false);
		step2Colliders.SetActive (false);
		step1Colliders.SetActive (false);
		customerColliders.SetActive (false);
		isTutorialActive = false;
		EnableMenuButtons (true);
		EnableTiles (true);
		tutorialDescription.SetActive (false);
	}

	private void EnableMenuButtons(bool isEnable){
		foreach(BoxCollider boxCollider in menusCollider){
			boxCollider.enabled = isEnable;
		}
	}

	private void EnableTiles(bool isEnable){
		foreach(BoxCollider boxCollider in tilesCollider){
			boxCollider.enabled = isEnable;
		}
	}

	/// <summary>
	/// Checks only on mouse release, so a drag across many tiles is judged when it ends; each Done
	/// method bumps currentState, which leaves its branch.
	/// </summary>
	void Update(){
		//For working on Harvesting.....
		if (Input.GetMouseButtonUp (0)) {
			if (currentState == (int)TutorialSteps.Harvesting) {
				// Above 8 means the ninth harvested tile finishes the step.
				if (totalHarvestTiles > 8) {
					HarvestTilesDone ();
				}
			}
			//For Seeding..
			else if (currentState == (int)TutorialSteps.Seeding + 1) {
				if (totalSeedTiles > 8) {
					SeedTilesDone ();
				}
			}
		
		}
	}

	private void HarvestTilesDone(){
		Step2Completed ();
		GameController.GridMovement.DisableTouches();
		PlayerPrefs.SetInt ("isSeedingTutorialShown", 1);
		Application.LoadLevelAdditive("SeedingTutorial");
		// Waits the same 5 s as harvesting before hooking the seeding scene's dialog.
		Invoke ("SetClickCallBackForSeeding", 5f);
	}

	private void SeedTilesDone(){
		// 4 becomes 5, which ends seeding polling in Update.
		currentState += 1;
		Step4Completed ();
		ShowPointingArrow (false);
		StartCustomerTutorial();
	}

	private void ShowTutorialTiles(){
		foreach(TileController controller in tileController){
			// Puts each listed tile into its tutorial setup when the intro begins.
			controller.ForTutorial();
		}
	}
}
