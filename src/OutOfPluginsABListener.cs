/*
 * Completes in-app purchases that AmazonIAPEventListener reports through static fields. While
 * GameController reports a purchase in progress, Update polls those fields every frame, clears
 * them and passes the product id to UpdateGameData. UpdateGameData credits the diamonds,
 * force-posts the game state, records the purchase and shows a thank-you popup. Step markers build
 * up in a debug string that OnGUI can draw.
 */
using UnityEngine;

[AddComponentMenu("Harbor Plugins/OutOfPluginsABListener")]
public class OutOfPluginsABListener : MonoBehaviour
{
  public static OutOfPluginsABListener instance;
  public bool logOnScreen = false;

  private string guiDebugText = string.Empty;
  private string updateLabel = string.Empty;
  //
  // Unity callbacks
  //

  private void Awake()
  {
    instance = this;
    this.guiDebugText += "[HarborToolBox] Starting In app billing listener...\n";
  }

  private void Update()
  {
	// The purchased flag and the id are cleared before handling, so a single report is processed
	// once even though this runs every frame.
	if( GameController.IsPurchasementInProgress && AmazonIAPEventListener.isAmazonProductPurchased )
	{
		AmazonIAPEventListener.isAmazonProductPurchased = false;
		
		string purchasedProductTemp = AmazonIAPEventListener.purchasedAmazonProductID;
		
		// An empty id leaves the flag cleared and credits nothing.
		if( purchasedProductTemp.Equals(string.Empty) == false )
		{
			AmazonIAPEventListener.purchasedAmazonProductID = string.Empty;
			UpdateGameData(purchasedProductTemp);
		}
	}
  }
  
  public void UpdateGameData( string lastPurchasementId)
  {
	  Debug.Log("Update game data is called");
		updateLabel = "Last Purchasement Id: " + lastPurchasementId;
		  //update user data after purchase was sucessfull
      if( lastPurchasementId.Length > 0 && GameController.IsPurchasementInProgress)
      {			  
		  // The in-progress flag is cleared first, so a repeated call for the same purchase skips
		  // the whole block.
		  GameController.IsPurchasementInProgress = false;
		  this.guiDebugText += "Go! Steps for " + lastPurchasementId + ":";
		  int diamonds = 0;
		  int cost = 0;
		  this.guiDebugText += "1,";
		  // Quantity and cost are looked up by product id; the cost only goes into the debug text.
		  diamonds = _GA._getQuantity(lastPurchasementId);
		this.guiDebugText += "count:" + diamonds.ToString();
		
		  this.guiDebugText += "2,";
		  cost = _GA._getCost(lastPurchasementId);
		this.guiDebugText += "cost:" + cost.ToString();
		
		GanjaFarmerIAB.instance.ConsumeProduct(lastPurchasementId);
	
		FacebookEventsController.Instance.PostDiamondsPurchasedEvent(diamonds);
		this.guiDebugText += "3,";
		
		// The game state is posted immediately after the diamonds are added.
		GameStateManager.Instance().User.setDiamonds(diamonds, arithMatic.add);		  
        Singleton< SCGameStateHandler >.Instance.forcePostGameState();
		this.guiDebugText += "4,";
		
		_GA.PurchasedDiamonds(lastPurchasementId);	
        this.guiDebugText += "5,";	
		
		updateSpendingBehaviour();
		checkIfSpecialOffer();
		

		GameController.PopupMessage( Localization.Get("Purchasement successful!"),
									Localization.Get("PurchasementThanks") + " " + Localization.Get("You received") + " " + 
									diamonds + " " + Localization.Get("diamonds") + ".",
									Localization.Get("Continue"));	
		
		this.guiDebugText += "6,";
	
      }
  }

	private void checkIfSpecialOffer()
	{
		if( SpecialOfferManager.goneForInApp )
		{
			SpecialOfferManager.goneForInApp = false ;		
			SpecialOfferManager.getInstance().offerPurchased() ;
		}
	}
	
	private void updateSpendingBehaviour()
	{
		// A missing key counts as non-paying, so the first purchase switches it to paying and
		// later calls change nothing.
		if( PlayerPrefs.GetString("spendingBehaviour", "nonpaying") == "nonpaying" )
		{
			PlayerPrefs.SetString("spendingBehaviour", "paying");			
		}
	}
  //
  // UI display
  //
  public void OnGUI()
  {
    GUIStyle guiStyleWhite = new GUIStyle();
	GUIStyle guiStyleBlack = new GUIStyle();

	guiStyleWhite.normal.textColor = Color.white ;
	guiStyleBlack.normal.textColor = Color.black ;

    if( logOnScreen )
    {
	      // Drawing black one pixel down and right, then white on top, gives the text a shadow.
	      GUI.Label( new Rect(46.0f, 26.0f, Screen.width, Screen.height),
	                 guiDebugText  + "\n\n[UpdateLabel] " + updateLabel, guiStyleBlack);
	
		  GUI.Label( new Rect(45.0f, 25.0f, Screen.width, Screen.height),
		             guiDebugText  + "\n\n[UpdateLabel] " + updateLabel, guiStyleWhite);
    }
  }
}
