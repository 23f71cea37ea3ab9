/*
 * Coroutine that, only when the player's town name equals a fixed value, posts the message as the
 * form field logData to a relative address and waits for the request to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu ("Briberia Ixsazo/WriteLogToServr")]
public class WriteLogToServer : MonoBehaviour {


    public static IEnumerator Write (string message)
    {
        if (GameController.UserData.Personal.townName == "wr") {
            Debug.Log ("Writing to debug");
            WWWForm form = new WWWForm ();
            form.AddField ("logData", message);

            WWW webRequestSaveData = new WWW ("applydebug.php", form);

            yield return webRequestSaveData;

        }
	}

}
