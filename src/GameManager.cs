/*
 * Links the current game to a Facebook or Google account through the game-state server. Depending
 * on the server's answer, it either offers to switch to the account's saved game or transfers the
 * current game to that account. The Show*GameUI methods start the flow, and GetFacebookLevel or
 * GetGoogleLevel record the active account type in GameController.isFacebookConnect before sending
 * the request. FacebookLevelOnComplete then opens the confirm popup or starts the transfer.
 * OKClick, OnCancelClick and the transfer callbacks finish by storing the chosen id under the
 * "UdidOrFBid" player pref. One static instance is shared through Instance.
 */
using System;
using UnityEngine;


public class GameManager
{
    public delegate void OnGameFetchedFromCloud();
    public OnGameFetchedFromCloud onGameFetchedFromCloud;

    public delegate void OnLevelFetchedFromCloud(Int32 level);
    public OnLevelFetchedFromCloud onLevelFetchedFromCloud;

    private int numberOfCallsToCloud = 0;

    private static GameManager sInstance = new GameManager();

    /// <summary>
    /// These paths are built once, at class initialisation. With the empty basic name, the full
    /// name ends in a slash.
    /// </summary>
    private static string savedDataPath = Application.persistentDataPath + "/savedData";
    private static string dictionaryBasicName = string.Empty;
    private static string dictionaryFullNameBasic = savedDataPath + "/" + dictionaryBasicName;

    public bool isLoading;

    public Int32 cloudLevelFromParse = -1;

    public static GameManager Instance
    {
        get
        {
            return sInstance;
        }
    }

    public string GetGoogleId()
    {
        return string.Empty;
    }

    /// <summary>
    /// checks the user existance against the fb userid stored in the prefs.
    /// </summary>
    private void CheckIfUserExistsAgainstFacebookId()
    {
        // An empty id means Facebook has not been read yet, so it is fetched first and
        // GetFacebookLevel runs from the callback.
        if (GameController.MY_FACEBOOK_ID.Length < 1)
        {
            FacebookExt.ReadFacebookData(this.FacebookIdArrived);
        }
        else
        {
            GetFacebookLevel();
        }
    }


    private void CheckIfUserExistsAgainstGoogleId(string googleid)
    {
        GetGoogleLevel(googleid);
    }

    /// <summary>
    /// The result is ignored, because GetFacebookLevel reads the id that FacebookExt stored in
    /// GameController.MY_FACEBOOK_ID. It also runs when the result is null, using whatever that
    /// field still holds.
    /// </summary>
    private void FacebookIdArrived(FacebookMeResult facebookResult)
    {
        GetFacebookLevel();
    }

    /// <summary>
    /// Gets the facebook level.
    /// </summary>
    private void GetFacebookLevel()
    {
        // This flag later decides which id OKClick and the transfer request use.
        GameController.isFacebookConnect = true;
        GFUtil.ShowLoadingIndicator(true, false);
        UnityEngine.Debug.LogError("Get Parse level is called!");

        Singleton<SCGameStateRequest>.Instance.sendGetRequest("connect_to_facebook?facebook_id=" + GameController.MY_FACEBOOK_ID, FacebookLevelOnComplete);
    }

    private void GetGoogleLevel(string googleId)
    {
        GameController.isFacebookConnect = false;
        GameController.MY_GOOGLE_ID = googleId;

        GFUtil.ShowLoadingIndicator(true, false);
        UnityEngine.Debug.LogError("Get google level is called!");

        // Google ids go to the same connect_to_facebook endpoint and the same completion handler
        // as Facebook ids.
        Singleton<SCGameStateRequest>.Instance.sendGetRequest("connect_to_facebook?facebook_id=" + googleId, FacebookLevelOnComplete);
    }

    /// <summary>
    /// Facebooks the level on complete.
    /// </summary>
    /// <param name="response">Response.</param>
    private void FacebookLevelOnComplete(string response)
    {
        // The request layer reports failure as the literal strings "error" or "exception"; any
        // other response is parsed as JSON.
        if(response.Equals("error") || response.Equals("exception"))
        {
            GFUtil.ShowLoadingIndicator(false, false);
            GameController.PopupMessage(response, "Error on Getting Facebook/Google Level", "Okay");
            return;
        }

        // The level is read from Response.data. If either level of that path is missing, the user
        // sees an error popup.
        ELMap responseArray = new ELMap(Utils.JsonSerializer.Decode(response) as System.Collections.Hashtable);
        ELMap error = responseArray.GetProperty("Required") as ELMap;
        responseArray = responseArray.GetProperty("Response") as ELMap;
        if (responseArray != null)
            responseArray = responseArray.GetProperty("data") as ELMap;
        if (responseArray == null)
        {
            GFUtil.ShowLoadingIndicator(false, false);
            GameController.PopupMessage("error", "Error on Getting Facebook/Google Level", "Okay");
            return;
        }

        // A missing facebook_level gives -1. For example,
        // {"Response":{"data":{"facebook_level":7}}} opens the popup for level 7. A level of 0 or
        // -1 leads to the current game being transferred instead.
        Int32 fb_levelID = responseArray.GetIntValueForKey("facebook_level", -1);
        string userName = responseArray.GetStringValueForKey("user_name", string.Empty);
        if (fb_levelID > 0)
        {  
            InstantiatePrefab(fb_levelID, userName);
            GFUtil.ShowLoadingIndicator(false, false);
        }
        else
        {
            // The loading indicator stays visible here and is hidden by the transfer callback.
            PortCurrentGameToFacebookOrGoogleId();
        }
    }

    private void LogoutFromGoogle()
    {
        // The stored Google connection flag is cleared before signing out of Play Game Services.
        PlayerPrefs.SetInt("gf_googleConnect_key", 0);
        Prime31.PlayGameServices.signOut();
    }

    private void LogoutFromFacebook()
    {
        FriendsController.isLoginPermissionAssigned = false;
        FacebookCombo.logout();
    }

    #region Show FB/Google

    public void ShowFacebookGameUI()
    {
        GFUtil.ShowLoadingIndicator(true, false);
        CheckIfUserExistsAgainstFacebookId();
        // The sign-out from the other service runs right after the request is started, without
        // waiting for its answer.
        LogoutFromGoogle();
    }

    public void ShowGoogleGameUI(string googleId)
    {
        GFUtil.ShowLoadingIndicator(true, false);
        CheckIfUserExistsAgainstGoogleId(googleId);
        LogoutFromFacebook();
    }
    #endregion

    private void InstantiatePrefab(Int32 level, string username)
    {
        UnityEngine.Debug.Log("Show game UI OpenAllSaveGame Success:  ");
        GameObject settingsMenuPopUp = GameObject.Find("UI - Settings");

        // An open settings popup is closed so the confirmation appears on its own.
        if (settingsMenuPopUp != null)
            settingsMenuPopUp.GetComponentInChildren<CloseAndScaleButton>().Close();

        string ChallengeRewardPopUpPath = "ErrandBoy/ConfirmPrefab(1)";
        GameObject popup = GameObject.Instantiate(Resources.Load(ChallengeRewardPopUpPath)) as GameObject;

        if (popup != null)
        {
            ConformPrefabView resultPrefab = popup.GetComponent<ConformPrefabView>();

            if (resultPrefab != null)
                resultPrefab.SetView(level, username);

            // FindWithTag returns null if no object carries this tag.
            GameObject dialog = GameObject.FindWithTag("DialogCamera");

            dialog.GetComponent<UnityEngine.Camera>().enabled = true;
            dialog.GetComponent<UICamera>().enabled = true;

            // Assigning transform.parent keeps the world transform, so scale and position are
            // reset afterwards to place the popup at the dialog camera's origin at unit scale.
            popup.transform.parent = dialog.transform;
            popup.transform.localScale = Vector3.one;
            popup.transform.localPosition = Vector3.zero;
        }
    }

    #region FacebookLevel OnYesClick

    public void OKClick()
    {
        GFUtil.ShowLoadingIndicator(true, false);
        GetGameStateAgainstFacebookId();
    }

    /// <summary>
    /// Gets the game state against facebook id, and restart game
    /// </summary>
    private void GetGameStateAgainstFacebookId()
    {
        // The id is picked by the flag set in GetFacebookLevel or GetGoogleLevel, and the
        // restarted game reads its identity from this pref.
        if (GameController.isFacebookConnect)
            PlayerPrefs.SetString("UdidOrFBid", GameController.MY_FACEBOOK_ID);
        else
            PlayerPrefs.SetString("UdidOrFBid", GameController.MY_GOOGLE_ID);
        
        GFUtil.RestartGame();
    }

    #endregion FacebookLevel OnYesClick

    #region FacebookLevel OnNoClick

    public void OnCancelClick()
    {
        GFUtil.ShowLoadingIndicator(true, false);
        PortCurrentGameToFacebookOrGoogleId();
    }

    /// <summary>
    /// Ports the current game to facebook id.
    /// </summary>
    private void PortCurrentGameToFacebookOrGoogleId()
    {
        // Moves the state stored under the current user id to the social id, with a separate
        // callback for each service.
        if (GameController.isFacebookConnect)
            Singleton<SCGameStateRequest>.Instance.sendGetRequest("transfer_gamestate?from_udid=" + GameController.GetUserId(null) + "&to_udid=" + GameController.MY_FACEBOOK_ID, OnGamePortedSuccessFacebook);
        else
            Singleton<SCGameStateRequest>.Instance.sendGetRequest("transfer_gamestate?from_udid=" + GameController.GetUserId(null) + "&to_udid=" + GameController.MY_GOOGLE_ID, OnGamePortedSuccessGoogle);
    }

    public void PortCurrentGameToDeviceId()
    {
        GFUtil.ShowLoadingIndicator(true, false);
        // Transfers in the opposite direction, from the current user id back to the device id.
        Singleton<SCGameStateRequest>.Instance.sendGetRequest("transfer_gamestate?from_udid=" + GameController.GetUserId(null) + "&to_udid=" + GameController.DEVICE_ID, OnGamePortedSuccessDevice);
    }

    /// <summary>
    /// Reset the ports game to facebook on game port success call back.
    /// </summary>
    /// <param name="response">Response.</param>
    public void OnGamePortedSuccessFacebook(string response)
    {
        // The server can also answer "REQUEST_PARAMS_MISSING". All three failure strings show a
        // popup and leave the prefs unchanged.
        if (response.Equals("error") || response.Equals("exception") || response.Equals("REQUEST_PARAMS_MISSING"))
        {
            GameController.PopupMessage(response, "Error on Getting Facebook Level", "Okay");
            return;
        }

        PlayerPrefs.SetString("UdidOrFBid", GameController.MY_FACEBOOK_ID);
        GFUtil.ShowLoadingIndicator(false, false);
    }

    public void OnGamePortedSuccessGoogle(string response)
    {
        if (response.Equals("error") || response.Equals("exception") || response.Equals("REQUEST_PARAMS_MISSING"))
        {
            GameController.PopupMessage(response, "Error on Getting Google Level", "Okay");
            return;
        }

        PlayerPrefs.SetString("UdidOrFBid", GameController.MY_GOOGLE_ID);
        // After the switch to Google, the achievements held in ServerGameManager are checked for
        // unlocking on Google.
        AchievementMapperFroGoogle.CheckForUnlockedAchievements(ServerGameManager.getInstance().AchievementsList);
        GFUtil.ShowLoadingIndicator(false, false);
    }

    public void OnGamePortedSuccessDevice(string response)
    {
        if (response.Equals("error") || response.Equals("exception") || response.Equals("REQUEST_PARAMS_MISSING"))
        {
            GameController.PopupMessage(response, "Error on Getting Facebook Level", "Okay");
            return;
        }

        PlayerPrefs.SetString("UdidOrFBid", GameController.DEVICE_ID);
        GFUtil.ShowLoadingIndicator(false, false);
    }

    #endregion FacebookLevel OnNoClick

    private void RestartGame()
    {

    }
}
