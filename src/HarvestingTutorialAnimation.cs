/*
 * Plays a looping harvesting tutorial as a chain of tweens, where each tween's completion callback
 * starts the next step. The hand moves to the first tile, punches as a tap, and the axe slides in.
 * The hand and axe then shrink, and the swipe starts. During the swipe, movingObjects follows a
 * 4-second path while a coroutine clears each tile and spawns reward pops. After a one-second
 * pause, the tiles are refilled, the close button appears, and the swipe repeats forever.
 */
using UnityEngine;
using System.Collections;

public class HarvestingTutorialAnimation : MonoBehaviour {

	[SerializeField]
	private UISprite[] tiles;
	[SerializeField]
	private GameObject axe;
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
		Hashtable moveHashtable = new Hashtable ();
		// The target sits 35 units right of and 85 units below the first tile. The tween takes 2
		// seconds.
		Vector3 toPos = new Vector3 (tiles [0].transform.position.x + 35,tiles [0].transform.position.y  - 85, axe.transform.position.z);
		moveHashtable.Add ("position",toPos);
		moveHashtable.Add ("time",.1f);
		moveHashtable.Add ("islocal",true);
		moveHashtable.Add ("easetype","linear");
		moveHashtable.Add ("oncomplete","HandMoveToTileDone");
		moveHashtable.Add ("oncompletetarget",this.gameObject);

		LeanTween.moveLocal (hand, toPos, 2f).setEase(LeanTweenType.linear).setOnComplete(HandMoveToTileDone);
	}
	void HandMoveToTileDone()
	{
		ShowHandClickAnim ("HandClickOnTileDone");
	}
	/// <summary>
	/// iTween calls the completion method by its string name on this GameObject. Renaming a target
	/// method breaks the chain without a compile error.
	/// </summary>
	void ShowHandClickAnim(string onCompleteMethodName)
	{
		Hashtable ectoHash = new Hashtable ();
		ectoHash.Add ("x",0.05f);
		ectoHash.Add ("y",0.05f);
		ectoHash.Add ("z",0f);
		ectoHash.Add ("time",0.3f);
		ectoHash.Add ("easetype","linear");
		ectoHash.Add ("oncomplete",onCompleteMethodName);
		ectoHash.Add ("oncompletetarget",this.gameObject);
		iTween.PunchScale (hand, ectoHash);
	}
	void HandClickOnTileDone()
	{
		ShowHarvestAxe ();
	}
	void ShowHarvestAxe()
	{
		Hashtable hAxeHash = new Hashtable ();
		axe.SetActive (true);

		// The axe target sits 15 units right of the first tile. The easeOutBack ease overshoots
		// slightly before it settles.
		Vector3 toPos = new Vector3 (tiles [0].transform.position.x + 15, tiles [0].transform.position.y, tiles[0].transform.position.z);
		hAxeHash.Add("position",toPos);
		hAxeHash.Add("islocal",true);
		hAxeHash.Add ("time",0.5f);
		hAxeHash.Add ("easetype",iTween.EaseType.easeOutBack);
		hAxeHash.Add ("oncomplete", "HarvestAxeShownCompelte");
		hAxeHash.Add ("oncompletetarget", this.gameObject);
		LeanTween.moveLocal (axe, toPos, 0.5f).setOnComplete (HarvestAxeShownCompelte).setEase(LeanTweenType.easeOutBack);
	}
	void HarvestAxeShownCompelte()
	{
		MoveHandIconToAxe ();
	}
	void MoveHandIconToAxe()
	{
		Hashtable handHash = new Hashtable ();
		// The hand's current y is read at call time, so the hand drops 15 units from wherever it
		// is.
		handHash.Add ("y", hand.transform.position.y - 15);
		handHash.Add ("time",0.5f);
		handHash.Add ("islocal",true);
		handHash.Add ("easetype","linear");
		handHash.Add ("oncomplete", "HandOnAxeCompleted");
		handHash.Add ("oncompletetarget", this.gameObject);
		LeanTween.moveLocalY (hand, hand.transform.position.y - 15, 0.5f).setOnComplete (HandOnAxeCompleted).setEase(LeanTweenType.linear);
	}
	void HandOnAxeCompleted()
	{
		ZoomOutBothAxeAndHand ();
	}
	void ZoomOutBothAxeAndHand()
	{
		Hashtable axeHash = new Hashtable ();
		axeHash.Add ("x",0.4f);
		axeHash.Add ("y",0.4f);
		axeHash.Add ("time",0.3f);
		LeanTween.scale (axe, new Vector3( 0.4f,0.4f), 0.3f);

		Hashtable handHash = new Hashtable ();
		handHash.Add ("x",0.35f);
		handHash.Add ("y",0.4f);
		handHash.Add ("oncomplete","StartSwipeing");
		handHash.Add ("oncompletetarget",this.gameObject);
		handHash.Add ("time",0.3f);
		// The axe and the hand shrink together over 0.3 seconds. Only the hand's tween continues
		// the chain.
		LeanTween.scale (hand, new Vector3( 0.35f,0.4f), 0.3f).setOnComplete(StartSwipeing);
	}

	void StartSwipeing()
	{
		// The tile coroutine and the path tween start in the same frame and run side by side.
		StartCoroutine(ChangeTileSprites ());

		Hashtable swip1 = new Hashtable ();
		// The hand and axe are children of movingObjects, so the whole group follows these six
		// local points over 4 seconds.
		Vector3[] swipe1Path = new Vector3[6];
		swipe1Path [0] = new Vector3( -20,-40 ,0);
		swipe1Path [1] = new Vector3( 92,-118 ,0);
		swipe1Path [2] = new Vector3( 57,-140 ,0);
		swipe1Path [3] = new Vector3( -63,-83,0);
		swipe1Path [4] = new Vector3( -99,-108 ,0);
		swipe1Path [5] = new Vector3( 0,-163 ,0);

		swip1.Add ("path",swipe1Path);
		swip1.Add ("time", 4f);
		swip1.Add ("islocal",true);
		swip1.Add ("easetype","linear");
		swip1.Add ("oncomplete", "SwipeTurnCompleted");
		swip1.Add ("oncompletetarget", this.gameObject);
		iTween.MoveTo (movingObjects, swip1);
	}
	IEnumerator ChangeTileSprites()
	{
		for(int i=0;i<tiles.Length;i++)
		{
			// Tiles change one at a time, 0.44 seconds apart. With nine tiles, for example, the
			// last change lands at 3.96 seconds, just inside the 4-second swipe.
			yield return new WaitForSeconds(0.44f);
			AudioBox.PlayAudio("harv_1");

			// Each tile spawns two reward pops parented under rewardParent: a green top icon and
			// an experience icon, both showing "+ 10".
			GameController.MoveOnScreenIcon(tiles[i].transform.position,new Vector2(0f,0.6f),1f,0f,"icon_top_green","+ 10",rewardParent);
			GameController.MoveOnScreenIcon(tiles[i].transform.position,new Vector2(0f,0.5f),1f,0.5f,"icon_exp","+ 10", rewardParent);

			tiles [i].spriteName = "tile_akker_empty_1";
		}

	}

	void SwipeTurnCompleted()
	{
		Invoke ("MakeAllFiledTilesAvailable", 1f);
	}

	void MakeAllFiledTilesAvailable()
	{
		for(int i=0;i<tiles.Length;i++)
		{
			// Every tile is refilled with the weed sprite so that the next swipe has something to
			// clear.
			tiles[i].spriteName="tile_plant_weed_5";
		}
		// The close button is shown by restoring its scale, after the first full pass.
		closeButton.transform.localScale = Vector3.one;
		RestartHarvestingAnimation ();
	}
	void RestartHarvestingAnimation()
	{
		StartSwipeing ();
	}
}
