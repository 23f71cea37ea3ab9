/*
 * Keeps one object alive across scenes that starts the Facebook plugin, logs every graph request
 * result, and reacts to a FacebookConnected notification. On that notification it waits until the
 * end of the frame, checks the session, reads the user's profile and stores the returned id in
 * AuthInfo. FriendButtonClicked toggles the friends screen: it closes the screen if it is already
 * present and otherwise loads it on top of the current scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using _SysNs;
using static RemotingServicesNs.GanjaServer;


public class FacebookInitManager : GlobalNotificationListener
{
	public FacebookInitManager() {
	}

	protected override void Start() {
		// Because the object is never destroyed on scene loads, the graph request logging handler
		// stays subscribed for the rest of the run.
		DontDestroyOnLoad(gameObject);
		FacebookManager.graphRequestCompletedEvent += (result) => {
            Prime31.Utils.logObject(result);
        };
		
		FacebookCombo.init();
		base.Start();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	IEnumerator UpdateFacebookDataRoutine()
	{
		yield return new WaitForEndOfFrame();
		if (!FacebookCombo.isSessionValid())
		{
			_LOG.Info("UpdateFacebookDataRoutine: Facebook session is not valid");
			yield break;
		}
		
		_LOG.Info("UpdateFacebookDataRoutine in progress");
		// The profile result is passed to RegisterFacebookAccount, which may receive null.
		Action<FacebookMeResult> callback = RegisterFacebookAccount;
		FacebookExt.ReadFacebookData(callback);
	}
	
	
	protected override void OnNotification(GlobalNotifier.NotificationId id)
	{
		switch (id)
		{
			case GlobalNotifier.NotificationId.FacebookConnected:
				StartCoroutine(UpdateFacebookDataRoutine());
				break;
		}
	}

	private void RegisterFacebookAccount(FacebookMeResult meResult)
	{
		if (meResult != null)
		{
			Debug.Log("RegisterFacebookAccount got FacebookMeResult, id= " + meResult.id);
			// A null or empty id leaves any FacebookId already stored in AuthInfo unchanged.
			if (!string.IsNullOrEmpty(meResult.id))
			{
				AuthInfo.FacebookId = meResult.id;
			}
		}
		else
		{
			Debug.Log("RegisterFacebookAccount got no FacebookMeResult");
			Debug.Log("credentials: FacebookId=" + AuthInfo.FacebookId + ",GlobalUserId=" + AuthInfo.GlobalUserId);
			return;
		}
	}
	
	public void FriendButtonClicked()
	{
		//try to fetch the friends UI object. If fetched, this means the scene is already loaded
		GameObject alreadyLoaded = GameObject.Find("UI Facebook Friends");
		if (alreadyLoaded != null)
		{
			alreadyLoaded.GetComponent<FriendsController>().CloseFriendsFromButton();
			return;
		}
		
		//remove drag enabled to move camera behind button
		GameController.GridMovement.DisableTouches();
		AudioBox.PlayAudio("tap");
		
		//Load the part of the scene without destroying the grid
		Application.LoadLevelAdditive("Friends");

	}
}
