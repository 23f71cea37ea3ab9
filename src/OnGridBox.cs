/*
 * Shows a gift box on the grid and grants gifts fetched from the server. On start, a player
 * without the gfVersionGiftAssigned flag sees the box at once, and clicking it loads the SupportUs
 * scene. Otherwise the last gift time is either stored or, after ten seconds, compared with server
 * time. When over an hour has passed, a server call fills the shared gift list in
 * BoatOrderCloudController and reveals the box. Clicking then restarts the timer and opens the
 * gift dialog, and removeFromGrid, reached through the static Instance, fades the box and destroys
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using Utils;
using System;
using UnityEngine;

public class OnGridBox : MonoBehaviour {

	[SerializeField] private GameObject box;
	[SerializeField] private Animation anim;

	/// <summary>
	/// Set in Start, so Instance is null until this component has started, and the last box to
	/// start replaces it.
	/// </summary>
	private static OnGridBox instance;
	public static OnGridBox Instance
	{
		get { return instance; }
	}


	void Start () {

		instance = this;

		// A zero or missing flag means the first gift is still unassigned, so the box is shown
		// immediately without any time check.
		if (PlayerPrefs.GetInt ("gfVersionGiftAssigned", 0) == 0)
		{
			GetComponent<Collider>().enabled = true;
			box.SetActive (true);

		}
		else
		{
			// The first run only records the current server time, so the wait starts from now and
			// no check is scheduled.
			if (!PlayerPrefs.HasKey ("LastSavedTimeForGift"))
				PlayerPrefs.SetString ("LastSavedTimeForGift", Convert.ToString (GFUtil.GetServerTime ()));
			else
				Invoke ("CheckIf24HoursPassed", 10f);

			anim.Stop ("BoxPop");
			// Every 5 seconds the pop animation plays, and StopAnim stops it 2 seconds later.
			InvokeRepeating ("PlayAnimationAfter5Seconds", 5f, 5f);
		}
	}

	public void CheckIf24HoursPassed()
	{
		try
		{
			string LastSavedTime = PlayerPrefs.GetString ("LastSavedTimeForGift");

			
			// The stored string comes from Convert.ToString on the server time, and DateTime.Parse
			// reads it back; a parse failure lands in the empty catch and skips the check.
			TimeSpan span = GFUtil.GetServerTime () - DateTime.Parse (LastSavedTime);

			// 60 * 60 is 3600 seconds, so a span of 1 h 5 min (3900 s) triggers the server check.
			if (span.TotalSeconds > 60 * 60)
			{
				CheckIfAnyGiftAvailable ();
			}
            else
            {
                Debug.Log("time not completed");
            }
		}
		catch (Exception)
		{
		}
	}

	private void CheckIfAnyGiftAvailable()
	{
		BoatOrderCloudController.Instance.CheckForGift (GameController.GetUserId(null), GiftCallComplete);
	}

	public void GiftCallComplete(string response)
	{
		Debug.LogError ("gift call complete :" + response);
		// Failure arrives as the literal strings error or exception, and anything else is parsed
		// as JSON.
		if (response.Equals("error") || response.Equals("exception"))
		{
			GameController.PopupMessage(response, "Error on Getting LB", "Okay");
			return;
		}
		StartCoroutine(LoadGifts (response));
	}

   private IEnumerator LoadGifts(string jsonString_)
    {
        try {
              // Gifts are expected at Response.data.gifts; a missing level makes the cast yield
              // null, and the next GetProperty throws, which is caught and printed.
              ELMap jsonMap_ = new ELMap(JsonSerializer.Decode(jsonString_) as Hashtable);
              ELMap jsonMapRequired_ = jsonMap_.GetProperty("Required") as ELMap;
              jsonMap_ = jsonMap_.GetProperty("Response") as ELMap;
              jsonMap_ = jsonMap_.GetProperty("data") as ELMap;
              PopulateGifts(jsonMap_);
            }
        catch (Exception e)
        {
            print("Exception: " + e);
        }

        yield return null;
    }

	private void PopulateGifts(ELMap jsonMap_)
	{

		IList giftsList_ = jsonMap_.GetIList("gifts");
		if (giftsList_ != null)
		{
			foreach (ELMap eldata_ in giftsList_)
			{
				string friendId_ = eldata_.GetStringValueForKey("friend_id", string.Empty);
				string friendName_ = eldata_.GetStringValueForKey("friend_name", string.Empty);

				var tempHelperModel = new BoatHelperModel (0, friendId_, friendName_);
				// Entries are appended to the shared list, which ShowGiftBox and the reward popup
				// count.
				BoatOrderCloudController.Instance.GetGiftsList ().Add (tempHelperModel);
			}
		}
		ShowGiftBox ();
	}

	private void ShowGiftBox()
	{
		// The box stays hidden while IsOnFriend is true, even with gifts pending.
		if (BoatOrderCloudController.Instance.GetGiftsList () != null && BoatOrderCloudController.Instance.GetGiftsList ().Count > 0 &&
			!GameController.GetGameDataController().IsOnFriend)
		{
			GetComponent<Collider>().enabled = true;
			box.SetActive (true);
		}
	}

	void OnClick()
	{
		GameController.GridMovement.DisableTouches ();
		if (PlayerPrefs.GetInt ("gfVersionGiftAssigned", 0) == 0) {
			Application.LoadLevelAdditive ("SupportUs");
		} else {
			// Restarting the stored time means the next gift check needs another hour from this
			// click.
			PlayerPrefs.SetString ("LastSavedTimeForGift", Convert.ToString (GFUtil.GetServerTime ()));
			GameController.GridMovement.DisableTouches ();
			ShowGiftUI ();
			AudioBox.PlayAudio ("UnlockedMysteryBox");

		}
	}

	private IEnumerator FadeOutGiftBox()
	{
		UITexture boximage = box.GetComponent<UITexture> ();
		boximage.alpha = 1;
		// Alpha drops by 0.03 per 0.01 s wait, about 34 steps, before being clamped to 0 and the
		// whole object destroyed.
		while (boximage.alpha > 0) {
			yield return new WaitForSeconds (0.01f);
			boximage.alpha -= 0.03f;
		}
		boximage.alpha = 0;
		Destroy (this.gameObject);
	}

	public void removeFromGrid()
	{
		StartCoroutine (FadeOutGiftBox ());
		GameController.MoveOnScreenIcon (transform.position, new Vector2 (0, 0.6f),
			4.0f, 0.0f, "icon_diamonds", "+ 10",  null);

	}
		
	private void ShowGiftUI()
	{
		GameObject boatGiftObject = Instantiate (Resources.Load("RSS/BoatGiftPrefab")) as GameObject;
		if (boatGiftObject != null) {

			var tempScript = boatGiftObject.GetComponent<BoatGiftView> ();
			tempScript.onCloseBoatGift = CloseGiftUI;

			// The camera tagged DialogCamera is enabled first, then the dialog is parented to it
			// at unit scale and its local origin.
			GameObject tempDialogCamera = GameObject.FindWithTag ("DialogCamera");
			tempDialogCamera.GetComponent<Camera> ().enabled = true;
			tempDialogCamera.GetComponent<UICamera> ().enabled = true;
			boatGiftObject.transform.parent = tempDialogCamera.transform;
			boatGiftObject.transform.localScale = Vector3.one;
			boatGiftObject.transform.localPosition = Vector3.zero;

		}
	}

	private void CloseGiftUI()
	{
	}

	private void StopAnim()
	{
		anim.Stop ("BoxPop");
	}

	private void PlayAnimationAfter5Seconds()
	{
		anim.Play ();
		Invoke ("StopAnim", 2f);
	}

}
