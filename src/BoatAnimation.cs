/*
 * Moves a boat sprite between anchor points with iTween and swaps its frame animation between
 * sailing and idle frame sets. ArriveBoat and LeaveBoat snap the boat to a start anchor, tween it
 * to a fixed local point, and let iTween call ArriveOnStation or LeaveFromStation by name when the
 * tween ends. PlaceOnStation and AwayFromStation jump straight to a state without tweening.
 */
using UnityEngine;
using System.Collections;

public class BoatAnimation : MonoBehaviour 
{

	[SerializeField]
	private Transform comingPosition;

	[SerializeField]
	private Transform leavingPosition;

	[SerializeField]
	private Transform stationPosition;

	const string IdlePrefix = "sunkenBoat_iddle";
	const string SailingPrefix = "sunkenBoat_sailing";

	public UISpriteAnimationWithFinish spriteAnimation;
	public UISprite boatSprite;

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// iTween calls this by its string name from ArriveBoat's oncomplete, so renaming it stops the
	/// switch to idle frames on arrival.
	/// </summary>
	void ArriveOnStation()
	{
		spriteAnimation.mPrefix = IdlePrefix;
		spriteAnimation.RebuildSpriteList();
	}

	void LeaveFromStation()
	{
		spriteAnimation.enabled = false;
	}

	public void ArriveBoat()
	{
		spriteAnimation.mPrefix = SailingPrefix;
		spriteAnimation.RebuildSpriteList();
		spriteAnimation.enabled = true;

		transform.localPosition = comingPosition.localPosition;
		Hashtable  _params = new Hashtable();
		// The destination is this literal local point rather than the position of stationPosition.
		_params.Add( "position", new Vector3(-222.0f, 90.0f, 0.0f) );
		_params.Add( "islocal", true );
		_params.Add( "time", 5.0f );
		_params.Add( "easetype", iTween.EaseType.easeOutSine );
		_params.Add( "oncomplete", "ArriveOnStation" );
		_params.Add( "oncompletetarget", gameObject );
		iTween.MoveTo( gameObject, _params  );
	}

	public void LeaveBoat()
	{
		spriteAnimation.mPrefix = SailingPrefix;
		spriteAnimation.RebuildSpriteList();

		transform.localPosition = stationPosition.localPosition;
		Hashtable  _params = new Hashtable();
		// The boat ends far off to the left at x -1400, again a literal rather than an anchor, and
		// easeInSine makes it start slow and speed up as it leaves.
		_params.Add( "position", new Vector3(-1400.0f, 90.0f, 0.0f ) );
		_params.Add( "islocal", true );
		_params.Add( "time", 7.0f );
		_params.Add( "easetype", iTween.EaseType.easeInSine );
		_params.Add( "oncomplete", "LeaveFromStation" );
		_params.Add( "oncompletetarget", gameObject );
		iTween.MoveTo( gameObject, _params  );
	}

	public void PlaceOnStation()
	{
		spriteAnimation.mPrefix = IdlePrefix;
		spriteAnimation.RebuildSpriteList();

		transform.localPosition = stationPosition.localPosition;
	}

	public void AwayFromStation()
	{
		spriteAnimation.enabled = false;
		transform.localPosition = comingPosition.localPosition;
	}
}
