/*
 * Downloads a spoken WAV clip for a message from a remote text-to-speech server, plays it, then
 * removes itself. SpeechText creates a new object carrying this component and sets its text. Start
 * runs later as a coroutine, fetches the audio, adds an AudioSource and plays it. Update then
 * destroys the object once playback ends.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu( "EvmeLin/TTSfromServer" )]
public class TTSfromServer : MonoBehaviour
{
    public string text;

    public AudioSource clipComp;
    public bool started;

    // Use this for initialization
    public IEnumerator Start()
    {
        WWW www = new WWW( "http://www.text-to-speech-engine.com/online/" + text + ".wav" );
        yield return www;

        clipComp = gameObject.AddComponent<AudioSource>();
        clipComp.clip = www.GetAudioClip( false, false, AudioType.WAV );
        clipComp.Play();

        started = true;
    }

    public void Update()
    {
        // The started flag keeps this check off until Start has created clipComp, which is null
        // before then.
        if ( started && !clipComp.isPlaying )
        {
            Destroy( gameObject );
        }
    }

    public static void SpeechText( string message )
    {
        GameObject speechObject = new GameObject( "TTSfromServer" );
        TTSfromServer speechScript = speechObject.AddComponent<TTSfromServer>();
        // Encodes the message for the URL and uses plus signs for spaces, so "hi there" becomes
        // "hi+there".
        speechScript.text = System.Uri.EscapeDataString( message ).Replace( "%20", "+" );
    }
}
