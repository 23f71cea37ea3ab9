/*
 * Plays a looping seeding tutorial from chained tweens. The hand taps the first tile, the store
 * slides in, and the hand moves to the store. The store slides away as the hand and the seed
 * object (the axe field) move onto the field. The group then swipes along a path while tiles turn
 * into young plants. After a pause, the tiles are cleared, the close button appears, and the
 * tap-and-store sequence repeats from a reset layout.
 */
using UnityEngine;
using System.Collections;

public class SeedingTutorialAnimation : MonoBehaviour {

	[SerializeField]
	private UISprite[] tiles;
	[SerializeField]
	private GameObject axe;
	[SerializeField]
	private GameObject store;
	[SerializeField]
	private GameObject movingObjects;
	[SerializeField]
	private GameObject hand;
	[SerializeField]
	private GameObject closeButton;
	[SerializeField]
	private Transform rewardParent;



	// Use this for initialization
	void Start () {
		MoveHandToFirstTile ();
	}

	void MoveHandToFirstTile()
	{
		Vector3 movePosition = new Vector3 (tiles [0].transform.position.x + 35,tiles [0].transform.position.y  - 85, axe.transform.position.z);
		// The hand target sits 35 units right of and 85 units below the first tile. It takes the
		// axe's z. The move lasts 1.5 seconds.
		LeanTween.moveLocal (hand, movePosition, 1.5f).setEase(LeanTweenType.linear).setOnComplete(HandMoveToTileDone);
	}

	void MoveHandToFirstTileForSwipeing()
	{
		// The seed object starts its own one-second move alongside the hand. Only the hand's tween
		// goes on to StartSwipeing.
		MoveWeedToFirstTileForSwipeing ();

		Vector3 movePosition = new Vector3 (15,-165 , axe.transform.position.z);
		LeanTween.moveLocal (hand, movePosition, 1f).setEase(LeanTweenType.linear).setOnComplete(StartSwipeing);
	}

	void MoveWeedToFirstTileForSwipeing()
	{
		axe.SetActive (true);
		Vector3 movePosition = new Vector3 (-8,-155 , axe.transform.position.z);
		LeanTween.moveLocal (axe, movePosition,  1f).setEase(LeanTweenType.linear);
	}
	void HandMoveToTileDone()
	{
		ShowHandClickAnim ("HandClickOnTileDone");
	}
	/// <summary>
	/// iTween calls the completion method by its string name on this GameObject, so the target
	/// names must match exactly.
	/// </summary>
	void ShowHandClickAnim(string onCompleteMethodName)
	{
		Hashtable ectoHash = new Hashtable ();
		ectoHash.Add ("x",0.05f);
		ectoHash.Add ("y",0.05f);
		ectoHash.Add ("z",0f);
		ectoHash.Add ("time",0.5f);
		ectoHash.Add ("easetype",iTween.EaseType.easeInOutBack);
		ectoHash.Add ("oncomplete",onCompleteMethodName);
		ectoHash.Add ("oncompletetarget",this.gameObject);
		iTween.PunchScale (hand, ectoHash);
	}
	void HandClickOnTileDone()
	{
		ShowStore (true);
	}

	void ShowStore(bool isShow)
	{
		Hashtable hash = new Hashtable ();
		// Showing slides the store up to local y -85 and continues the chain. Hiding slides it
		// down to -255 with no callback.
		if (isShow) 
		{
			hash.Add("y", -85);
			hash.Add ("easetype",iTween.EaseType.easeOutBack);
			hash.Add ("oncomplete", "StoreShownCompelte");
			hash.Add ("oncompletetarget", this.gameObject);
		}
		else
		{
			hash.Add("y", -255);
			hash.Add ("easetype",iTween.EaseType.easeInBack);
		}
		hash.Add("islocal",true);
		hash.Add ("time",0.7f);
		iTween.MoveTo(store, hash);
	}

	void StoreShownCompelte()
	{
		MoveHandToStore ();
	}
	void MoveHandToStore()
	{
		Hashtable hash = new Hashtable ();
		Vector3 toPos = new Vector3 (-80, -200, 22);
		hash.Add ("position",toPos);
		hash.Add ("time",1f);
		hash.Add ("islocal",true);
		hash.Add ("easetype","linear");
		hash.Add ("oncomplete","HandMoveToStoreDone");
		hash.Add ("oncompletetarget",this.gameObject);
		iTween.MoveTo(hand,hash);
	}

	/// <summary>
	/// The hand-to-field move and the store slide-out run at the same time.
	/// </summary>
	void HandMoveToStoreDone()
	{
		MoveHandToFirstTileForSwipeing ();
		ShowStore(false);
	}

	void ShowHarvestAxe()
	{
		Hashtable hash = new Hashtable ();
		axe.SetActive (true);

		Vector3 toPos = new Vector3 (tiles [0].transform.position.x + 15, tiles [0].transform.position.y, tiles[0].transform.position.z);
		hash.Add("position",toPos);
		hash.Add("islocal",true);
		hash.Add ("time",0.5f);
		hash.Add ("easetype",iTween.EaseType.easeOutBack);
		hash.Add ("oncomplete", "HarvestAxeShownCompelte");
		hash.Add ("oncompletetarget", this.gameObject);
		LeanTween.moveLocal (axe, toPos, 0.5f).setOnComplete (HarvestAxeShownCompelte).setEase(LeanTweenType.easeOutBack);
	}
	void HarvestAxeShownCompelte()
	{
		MoveHandIconToAxe ();
	}
	void MoveHandIconToAxe()
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("y", hand.transform.position.y - 15);
		hash.Add ("time",0.5f);
		hash.Add ("islocal",true);
		hash.Add ("easetype","linear");
		hash.Add ("oncomplete", "HandOnAxeCompleted");
		hash.Add ("oncompletetarget", this.gameObject);
		LeanTween.moveLocalY (hand, hand.transform.position.y - 15, 0.5f).setOnComplete (HandOnAxeCompleted).setEase(LeanTweenType.linear);
	}
	void HandOnAxeCompleted()
	{
		ZoomOutBothAxeAndHand ();
	}
	/// <summary>
	/// Both objects shrink over 0.3 seconds. Only the hand's tween calls StartSwipeing.
	/// </summary>
	void ZoomOutBothAxeAndHand()
	{
		Hashtable axeHash = new Hashtable ();
		axeHash.Add ("x",0.4f);
		axeHash.Add ("y",0.4f);
		axeHash.Add ("time",0.3f);
		LeanTween.scale (axe, new Vector3(0.4f,0.4f), 0.3f);


		Hashtable handHash = new Hashtable ();
		handHash.Add ("x",0.35f);
		handHash.Add ("y",0.4f);
		handHash.Add ("oncomplete","StartSwipeing");
		handHash.Add ("oncompletetarget",this.gameObject);
		handHash.Add ("time",0.3f);
		LeanTween.scale (hand, new Vector3(0.35f,0.4f), 0.3f).setOnComplete(StartSwipeing);
	}

	void StartSwipeing()
	{
		// The path starts 0.1 seconds after the tile coroutine. The tile coroutine runs first, in
		// this same frame.
		Invoke ("StartSwipeingAfterSeconds", .1f);

		StartCoroutine(ChangeTileSprites());
	}

	void StartSwipeingAfterSeconds()
	{
		// movingObjects is reset to its origin so each swipe follows the same local path.
		movingObjects.transform.localPosition = Vector3.zero;

		Hashtable swip1 = new Hashtable ();
		// The points are filled from index 4 down to 0, but the tween follows index order,
		// starting at (-87,52) and ending at (-5,103).
		Vector3[] swipe1Path = new Vector3[5];
		swipe1Path [4] = new Vector3( -5,103 ,0);
		swipe1Path [3] = new Vector3( 89,45 ,0);
		swipe1Path [2] = new Vector3( 48,23 ,0);
		swipe1Path [1] = new Vector3( -48,76 ,0);
		swipe1Path [0] = new Vector3( -87,52 ,0);
		
		swip1.Add ("path",swipe1Path);
		swip1.Add ("time", 4f);
		swip1.Add ("islocal",true);
		swip1.Add ("easetype",iTween.EaseType.linear);
		swip1.Add ("oncomplete", "SwipeTurnCompleted");
		swip1.Add ("oncompletetarget", this.gameObject);
		iTween.MoveTo (movingObjects, swip1);
	}
	IEnumerator ChangeTileSprites()
	{
		// This indexes tiles 8 down to 0, so tiles needs at least nine entries. Tiles 8 to 6
		// change 0.2 seconds apart and the rest 0.6 seconds apart. That is 0.6 + 3.6 = 4.2 seconds
		// in total, about 0.1 seconds after the 4.1-second swipe ends.
		for(int i=8;i>=0;i--)
		{
			if(i > 5)
				yield return new WaitForSeconds(.2f);
			else
				yield return new WaitForSeconds(.6f);

			tiles [i].spriteName = "tile_plant_weed_1";
		}
	}
	
	void SwipeTurnCompleted()
	{
		Invoke ("MakeAllFiledTilesAvailable", 1.5f);
	}
	
	void MakeAllFiledTilesAvailable()
	{
		for(int i=0;i<tiles.Length;i++)
		{
			// The tiles are cleared back to empty ground so the next loop can plant them again.
			tiles[i].spriteName="tile_akker_empty_1";
		}
		closeButton.transform.localScale = Vector3.one;
		RestartHarvestingAnimation ();
	}
	void RestartHarvestingAnimation()
	{
		axe.SetActive (false);
		// The seed object is hidden and returned to (-105,-190) so the next pass starts from the
		// same place. The z read on the next line is therefore 0.
		axe.transform.localPosition = new Vector3 (-105f, -190f, 0f);
		Vector3 movePosition = new Vector3 (tiles [0].transform.position.x + 35,tiles [0].transform.position.y  - 85, axe.transform.position.z);
		hand.transform.localPosition = movePosition;
		movingObjects.transform.localPosition = Vector3.zero;
		// The hand is placed on the first tile instantly, and the loop restarts at the tap,
		// skipping the initial 1.5-second move.
		ShowHandClickAnim("HandClickOnTileDone");
	}
}
