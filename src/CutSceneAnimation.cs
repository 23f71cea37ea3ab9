/*
 * Plays a timed intro built from scene containers B to F, switching between them behind a
 * full-screen fade sprite, then shows the loading screen and destroys the intro object. Start
 * launches the PlayAnimation coroutine, and Update lets a tap, a click or Space end it early
 * through StopIntro. StopIntro and PlayAnimation share the isGameSceneLoadedSet flag. A play
 * counter kept in PlayerPrefs ends the intro at once from the sixth play on. IsTutorialSkip is
 * stored when the player taps or when the intro reaches scene E.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu ("Sample Author/CutSceneAnimation")]
public class CutSceneAnimation : MonoBehaviour
{
  // A

  public bool FadeIn;
  public UISprite aFade;

  // Scene B

  public GameObject bSceneContainer;
  public UISprite bRastaman;
  public UISprite bZzz;
  public UISprite bZzz2;
  public UISprite bBg;

  // Scene C

  public GameObject cSceneContainer;

  public UISprite cRastadad;
  public UISprite cExplosion;
  public GameObject cSpeachcloud;
  public GameObject cWorkIcon;

  // Scene D

  public GameObject dSceneContainer;

  public GameObject dBus;
  public GameObject dForrest;
  public GameObject dGanjaman;
  public GameObject dHills;

  // Scene E

  public GameObject eSceneContainer;
  public GameObject ePaper;

  // Scene F

  public GameObject fSceneContainer;
  public GameObject fArrow;
  public GameObject fCloud;
  public GameObject fCoin1;
  public GameObject fCoin2;
  public GameObject fCorn;
  public GameObject fGanjaman;
  public GameObject fHappyface;
  public GameObject fWeed;
  public GameObject skipLabel;
  /// <summary>
  /// Play count, read from and written back to PlayerPrefs in PlayAnimation.
  /// </summary>
  public int introSeen;
  /// <summary>
  /// Set by StopIntro or on reaching scene E; once it is set, StopIntro does nothing, so a tap
  /// after scene E no longer ends the intro early.
  /// </summary>
  bool isGameSceneLoadedSet;

  /* ************************************************************************ */
  // # MONOBEHAVIOUR METHODS
  /* ------------------------------------------------------------------------ */

  void Start ()
  {
    StartCoroutine (PlayAnimation ());
  }

  /// <summary>
  /// Makes Update react only to the first skip input.
  /// </summary>
  bool stopped = false;

  public void Update ()
  {
          // A touch or left click also stores IsTutorialSkip.
          if (!stopped && (Input.touchCount > 0 || Input.GetMouseButtonDown (0))) {
                  stopped = true;
                  PlayerPrefs.SetInt ("IsTutorialSkip", 1);
                  StartCoroutine (StopIntro ());
          }
          // Space ends the intro the same way but does not store IsTutorialSkip.
          if (!stopped && Input.GetKeyDown(KeyCode.Space))
          {
                  stopped = true;
                  StartCoroutine (StopIntro ());
          }	    
  } // Update

  public IEnumerator StopIntro ()
  {
    if (!isGameSceneLoadedSet)
    {
      isGameSceneLoadedSet = true;
            DisplayLoadingScreen ();
            // Destroying this object one frame later also ends the PlayAnimation coroutine running
            // on it.
            yield return null; // wait for 1 frame
            Destroy (gameObject);
          }    
  } // StopIntro

        void DisplayLoadingScreen ()
        {
                // The loading screen is found by tag; if no object carries LoadingGameStart,
                // nothing is shown.
                GameObject loadingGamestartObj = GameObject.FindGameObjectWithTag ("LoadingGameStart");
                if (loadingGamestartObj != null) {
                        loadingGamestartObj.GetComponent<LoadGameScene> ().EnableLoading ();
                }
        }


  /* ************************************************************************ */
  // # ANIMATION

  IEnumerator PlayAnimation ()
  {
   
    

    // Active intro testing
    if (PlayerPrefs.HasKey ("GanjaFarm_Introseen")) {
      introSeen = PlayerPrefs.GetInt ("GanjaFarm_Introseen");
    }
    else {
      introSeen = 0;
    }
    // The count grows on every play: a stored 5 becomes 6 and triggers the early stop below.
    introSeen ++;
    Debug.Log (introSeen);
    PlayerPrefs.SetInt ("GanjaFarm_Introseen", introSeen);

    if (introSeen > 5)
    {
      // StopIntro destroys the object only a frame later, so the first scene below still starts in
      // the meantime.
      StartCoroutine (StopIntro ());
    }

    // To make sure tablets don't sleep, as the intro is just one static frame!
    Screen.sleepTimeout = SleepTimeout.NeverSleep;


    // A
    FadeAnimation.FadeOut (aFade.gameObject,2,1);
    // aFade is the full-screen cover. The FadeOut above clears it over 2 s after a 1 s delay to
    // reveal scene B, and each later FadeIn on it covers a scene change.
    aFade.gameObject.SetActive (true);
    bSceneContainer.SetActive (false);
    cSceneContainer.SetActive (false);
    dSceneContainer.SetActive (false);
    eSceneContainer.SetActive (false);
    fSceneContainer.SetActive (false);    
    yield return new WaitForSeconds (1);    

    // Scene B

    bSceneContainer.SetActive (true);
    // #Ani.Rasta
    iTween.ScaleFrom(bSceneContainer,new Vector3 (0.8387857f, 0.8387857f, 0.8387857f), 5);
    FadeIn = true;

    yield return new WaitForSeconds (1);

    // #Ani.Zzz1
    iTween.MoveTo(bZzz.gameObject,new Vector3 (bZzz.transform.position.x + 0.1f, bZzz.transform.position.y + 0.5f,bZzz.transform.position.z), 2);
    // Each Zzz sprite drifts up and grows by 30 in x and y over 2 s, while fading out over 1 s
    // after a 1 s delay.
    iTween.ScaleTo(bZzz.gameObject,new Vector3 (bZzz.transform.localScale.x + 30,bZzz.transform.localScale.y + 30,bZzz.transform.localScale.z), 2);
    FadeAnimation.FadeOut (bZzz.gameObject,1,1);

    // The second Zzz starts 0.2 s after the first.
    yield return new WaitForSeconds (0.2f);

    // #Ani.Zzz2
    iTween.MoveTo(bZzz2.gameObject,new Vector3 (bZzz2.transform.position.x - 0.15f, bZzz2.transform.position.y + 0.6f,bZzz2.transform.position.z), 2);
    iTween.ScaleTo(bZzz2.gameObject,new Vector3 (bZzz2.transform.localScale.x + 30,bZzz2.transform.localScale.y + 30,bZzz2.transform.localScale.z), 2);
    FadeAnimation.FadeOut (bZzz2.gameObject,1,1);

    yield return new WaitForSeconds (3);

    // Scene Transmit
    FadeAnimation.FadeIn (aFade.gameObject, 0.2f, 0.0f);
    // The cover fades in over 0.2 s; waiting 0.3 s leaves it opaque before scene B is swapped for
    // scene C and the skip label is hidden.
    yield return new WaitForSeconds(0.3f);
     skipLabel.SetActive(false);
    bSceneContainer.SetActive (false);
    cSceneContainer.SetActive (true);
    // The reveal waits 0.2 s and lasts 0.2 s, so scene C's tweens below begin while the cover is
    // still on.
    FadeAnimation.FadeOut(aFade.gameObject,0.2f,0.2f);

		
    // Scene C

    // #Ani.Rastadad
    iTween.ScaleFrom (cRastadad.gameObject, iTween.Hash ("x", cRastadad.gameObject.transform.localScale.x *1.5f, "y", cRastadad.gameObject.transform.localScale.y *1.5f, "z", cRastadad.gameObject.transform.localScale.z, "time", 1, "easetype", iTween.EaseType.easeOutBounce));
    iTween.ScaleFrom (cExplosion.gameObject, iTween.Hash ("x", cExplosion.gameObject.transform.localScale.x /1.5f, "y", cExplosion.gameObject.transform.localScale.y /1.5f, "z", cExplosion.gameObject.transform.localScale.z, "time", 1, "easetype", iTween.EaseType.easeOutBounce));

    // Delays stagger the speech cloud: it turns in from 90 degrees at 0.5 s and scales up from
    // near zero at 1.1 s. The work icon follows at 1.5 s.
    iTween.RotateFrom (cSpeachcloud, iTween.Hash ("z", 90, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
    iTween.ScaleFrom (cSpeachcloud, iTween.Hash ("x", 0.01f, "y", 0.01f, "time", 0.5f, "delay",1.1f , "easetype", iTween.EaseType.easeOutBounce));

    iTween.ScaleFrom (cWorkIcon, iTween.Hash ("x", 0.01f, "y", 0.01f, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutBounce));

    yield return new WaitForSeconds (5);


    // Scene Transmit

    FadeAnimation.FadeIn (aFade.gameObject, 1f, 0.0f);
    yield return new WaitForSeconds (1);
    cSceneContainer.SetActive (false);
    dSceneContainer.SetActive (true);
    // The character stays hidden until the bus has arrived.
    dGanjaman.SetActive(false);

    FadeAnimation.FadeOut (aFade.gameObject, 1f, 0.0f);

    //Scene D

    // #Ani.Bus

    iTween.MoveFrom(dBus,iTween.Hash("x", dBus.transform.position.x+5, "time",3, "delay",1, "easetype", iTween.EaseType.easeOutQuad));
    // The bus drives in from 5 units to the right over 3 s after a 1 s delay, so the 5 s wait
    // leaves it parked for 1 s before the character appears.
    yield return new WaitForSeconds(5);
    dGanjaman.SetActive(true);

    // Uses the bus's current position, so it leaves for 5 units left of where it stopped, speeding
    // up over 3 s.
    iTween.MoveTo(dBus,iTween.Hash("x", dBus.transform.position.x-5, "time",3, "delay",0, "easetype", iTween.EaseType.easeInQuad));

    yield return new WaitForSeconds (4);

    // Scene Transmit

    FadeAnimation.FadeIn (aFade.gameObject, 1f, 0.0f);
    yield return new WaitForSeconds (1.1f);
    dSceneContainer.SetActive (false);
    eSceneContainer.SetActive (true);
    FadeAnimation.FadeOut (aFade.gameObject, 1f, 1f);
    // Reaching scene E stores IsTutorialSkip as a tap does, and also makes later StopIntro calls
    // do nothing.
    if (!isGameSceneLoadedSet)
    {
      isGameSceneLoadedSet = true;
      PlayerPrefs.SetInt ("IsTutorialSkip", 1);
    }

    // Scene E stays on screen for 10 s.
    yield return new WaitForSeconds (10);

    // Scene Transmit

    FadeAnimation.FadeIn (aFade.gameObject, 1f, 0.0f);
    yield return new WaitForSeconds (1.1f);
    eSceneContainer.SetActive (false);
    fSceneContainer.SetActive (true);
    FadeAnimation.FadeOut (aFade.gameObject, 1f, 1f);
    
    // #Scene F

    iTween.ScaleFrom (fCorn,iTween.Hash("x", 0.001f, "y",0.001f,"time", 1, "delay", 1));
    iTween.ScaleFrom (fArrow,iTween.Hash("x", 0.001f, "y",0.001f,"time", 1, "delay", 2));
    iTween.ScaleFrom (fWeed,iTween.Hash("x", 0.001f, "y",0.001f,"time", 1, "delay", 3));
    iTween.ScaleFrom (fHappyface,iTween.Hash("x", 0.001f, "y",0.001f,"time", 0, "delay", 4));
    iTween.ScaleFrom (fCoin1,iTween.Hash("x", 0.0005f, "y",0.0005f,"time", 1, "delay", 4));
    iTween.ScaleFrom (fCoin2,iTween.Hash("x", 0.001f, "y",0.001f,"time", 1, "delay", 4));

    yield return new WaitForSeconds (5);

    // Scene Transmit Exit

    FadeAnimation.FadeIn (aFade.gameObject, 2f, 0.0f);
    // Waits for the 2 s cover fade to finish before hiding scene F.
    yield return new WaitForSeconds (2);

    fSceneContainer.SetActive (false);
    yield return new WaitForSeconds (0.3f);
    FadeAnimation.FadeOut (aFade.gameObject, 1f, 0.0f);
    // Shows the loading screen directly, without the isGameSceneLoadedSet check that StopIntro
    // uses.
    DisplayLoadingScreen ();
    yield return new WaitForSeconds (1);
    // The intro is found by its exact object name, so it is removed here only if that name is
    // kept.
    Destroy (GameObject.Find ("UI - IntroMovie"));
  } // PlayAnimation

} // CutSceneAnimation
