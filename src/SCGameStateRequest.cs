using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;

public class SCGameStateRequest : Singleton<SCGameStateRequest> {

	bool isGetRequest_RETRY = false;
	bool isPostRequest_RETRY = false;
	string action_RETRY = string.Empty;
	string jsonData_RETRY = string.Empty;
	System.Action<string> methodName_RETRY;
	int retryCount = 0;

	public SCGameStateRequest () {
	
	}

	/// <summary>
	/// Only the latest request is kept. A POST keeps its body, while a GET clears it.
	/// </summary>
	private void SetRetryInformation(string action, System.Action<string> methodName, bool isPost = false, string jsonData = "") {
		action_RETRY = action;
		methodName_RETRY = methodName;
		if (isPost) {
			isGetRequest_RETRY = false;
			isPostRequest_RETRY = true;
			jsonData_RETRY = jsonData;
		} else {
			isGetRequest_RETRY = true;
			isPostRequest_RETRY = false;
			jsonData_RETRY = string.Empty;
		}
	}

	public void sendPostRequest(string action, string jsonData, System.Action<string> myMethodName) {

		if (!GFUtil.IsInternetAvailable()) {
			GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
			return;
		}

		SetRetryInformation (action, myMethodName, true, jsonData);
		
		print ("@@@@@ sendPostRequest");
		action = ServerConstants.GAME_SERVER_URL + action;
		
		print ("REQUEST" + action + "\t::\t"+jsonData);
		
		UTF8Encoding encoder = new UTF8Encoding();
		// For a POST the headers are built from the JSON body, while sendGetRequest builds them
		// from the relative path before the server URL is added.
		Dictionary<string, string> headers = GFUtil.getHeaderParamsN(jsonData);
		WWW www = new WWW(action, encoder.GetBytes(jsonData), headers);
		print("@@@ encoded data is:"+encoder.GetBytes(jsonData));
		StartCoroutine(WaitForRequest(www, System.DateTime.Now, true, myMethodName));
	}
	
	public void sendGetRequest(string action, System.Action<string> myMethodName = null) {

		if (!GFUtil.IsInternetAvailable()) {
			GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
			return;
		}

		SetRetryInformation (action, myMethodName);

		print ("@@@@@ sendGetRequest");
		string action2 = action;
		action = ServerConstants.GAME_SERVER_URL + action;
		
		print ("REQUEST" + action);
		Dictionary<string, string> headers = GFUtil.getHeaderParamsN(action2);
		WWW www = new WWW(action, null, headers);
		StartCoroutine(WaitForRequest(www, System.DateTime.Now, false, myMethodName));
	}
	
	IEnumerator WaitForRequest(WWW www, System.DateTime time, bool post, System.Action<string> myMethodName) {

		while (!www.isDone)  {

			// The timeout counts from the time passed in, which is set when the request starts. A
			// reply that takes more than 1000 milliseconds is reported as a failure, even if it
			// would arrive later.
			if(System.DateTime.Now.Subtract(time).TotalMilliseconds<=1000)
				yield return new WaitForEndOfFrame();
			else {
				// Done is called once with the timeout error, and the wait ends.
				Done(false, null, new Exception("Request Timeout"), string.Empty, post, myMethodName);
				yield break;
			}
		}

		if (www.isDone) {
			string data = null;
			Exception error = null;
			// WWW leaves error null on success, and that choice decides between the body text and
			// the failure path.
			bool success = (www.error == null);
			
			if (success) {
				data = www.text;
			}
			else {
				print("HTTP Exception is:"+www.error);
				data = www.url;
			}
			Done(success, data, error, www.url, post, myMethodName);
		}
	}
	
	void Done(bool status, string response, Exception ex, string url, bool post, System.Action<string> myMethodName) {

		if (status) {
		} else {
			// On failure the connection popup appears and the callback gets "error". On success
			// the retry count is reset and the callback gets the response text.
			GFUtil.ShowInternetConnectionPopup (true, OnInternetConnectionResume, "Unable to establish connection with the server. Check your internet connection and try again.");
		}

		//Reset retry count
		if (status == true) {
			retryCount = 0;
			print (" ***** status : " + status + "Url:\t" + url + " response: " + response + " exception: " + ex + "*****");
			
			if (ex != null) {
				Debug.LogError(ex.Message + "\t"+ex.InnerException+"\t");
				myMethodName("exception");			
			}
			
			if (myMethodName != null) {
				post=false;
				myMethodName(response);
			}
		} else {
			if (myMethodName != null)
				myMethodName("error");
		}

	}

	public void OnInternetConnectionResume() {
	}

	public string calculateSHA256(string input)
	{
		System.Text.Encoding enc = System.Text.Encoding.UTF8;
		byte[] buffer = enc.GetBytes(input);
		SHA256Managed hashstring = new SHA256Managed();
		byte[] hashedBytes = hashstring.ComputeHash(buffer);
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < hashedBytes.Length; i++)
		{
			// Adding 256 makes each byte print as three hex digits, and dropping the first digit
			// leaves two with a leading zero. For example, byte 10 gives "10a", which becomes
			// "0a".
			sb.Append(Convert.ToString((hashedBytes[i] & 255) + 256, 16).Substring(1));
		}
		Debug.Log ("in calculate Sha "+sb.ToString());
		return sb.ToString();
	}
}
