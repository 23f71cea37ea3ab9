/*
 * Plays a full-screen fade by scaling a child sprite between 8.1 and 1.1 while tweening this
 * object's alpha. Hiding shrinks the sprite and raises alpha to 1 over the first 15% of the
 * duration. Appearance grows the sprite and lowers alpha to 0 over 1.15 times the duration. Each
 * tween reports back by name to an OnFinish method, which clears the callback and rewinds the
 * tween; with DebugAutorepeat set, each finish schedules the opposite animation one second later.
 */
using UnityEngine;

using _SysNs;


public class SceneFaderAnimator : MonoBehaviour
{

    public bool DebugAutorepeat = false;

    public UISprite _fadingSprite;

    public GameObject _fadingSpriteGO;

    private TweenScale _tweenScaler;

    /// <summary>
    /// These are scale targets in the sprite's local space; z stays 1.
    /// </summary>
    private Vector3 maximized = new Vector3(8.1f, 8.1f, 1f);
    private Vector3 mininized = new Vector3(1.1f, 1.1f, 1f);


    UISprite fadingSprite
    {
        get
        {
            if (_fadingSprite == null)
                {
                // Takes the first UISprite among the children, including inactive ones; if there
                // is no sprite child, the [0] index throws instead of returning null.
                _fadingSprite = GetComponentsInChildren<UISprite>(true)[0];
                }
            return _fadingSprite;
        }
    }

    GameObject fadingSpriteGO
    {
        get
        {
            if (_fadingSpriteGO == null)
                {
                _fadingSpriteGO = (fadingSprite == null) ? null : fadingSprite.gameObject;
                }
            return _fadingSpriteGO;
        }
    }

    void Update()
    {
    }

    TweenScale tweenScaler
    {
        get
        {
            if (_tweenScaler == null)
                {
                // Adds a TweenScale to the sprite object only if it has none, then caches it.
                _tweenScaler = NGUITools.AddMissingComponent<TweenScale>(fadingSpriteGO);
                }
            return _tweenScaler;
        }
    }

    public void StartHidingAnimation()
    {
        // The duration is the gamefield tween time plus 0.1 s, so a tween time of 0.5 gives 0.6 s.
        StartHidingAnimation(_Sys.MainGameSceneDef.timeToTweenGamefieldVisibility + 0.1f);
    }

    void ClearOnFinish()
    {
        // Stops the tween, drops the finish callback and resets its progress to the start, so a
        // leftover callback cannot fire on the next run.
        tweenScaler.enabled = false;
        tweenScaler.eventReceiver = null;
        tweenScaler.callWhenFinished = "";
        tweenScaler.tweenFactor = 0;
    }

    public void StartHidingAnimation(float duration)
    {
        // Without a sprite object, nothing plays and no finish callback is ever sent.
        if (fadingSpriteGO == null)
            return;



        // Disabling first stops any tween already running before its settings are replaced.
        tweenScaler.enabled = false;
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!------------- Start Hiding Animation ------------------");

        tweenScaler.eventReceiver = gameObject;
        tweenScaler.callWhenFinished = "OnFinishHidingAnimation";
        tweenScaler.duration = duration;

        // The sprite is set to the start scale before the tween plays.
        tweenScaler.transform.localScale = maximized;
        tweenScaler.from = maximized;
        tweenScaler.to = mininized;

        gameObject.SetActive(true);
        tweenScaler.PlayForward();
        // Alpha reaches 1 at 15% of the duration, for example 0.09 s of 0.6 s, so the cover is
        // opaque while the sprite is still shrinking.
        TweenAlpha.Begin(gameObject, .15f * duration, 1);

    }


    public void OnFinishHidingAnimation()
        {
        Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!------------- OnFinishHidingAnimation ------------------");

        ClearOnFinish();

        if (DebugAutorepeat)
        {
            // In the debug loop, waits one second and then plays the opposite animation.
            Invoke("StartAppearanceAnimation", 1f);
        }

    }


    public void OnFinishAppearanceAnimation()
    {

        Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!------------- OnFinishAppearanceAnimation ------------------");
        ClearOnFinish();

        if (DebugAutorepeat)
        {
            Invoke("StartHidingAnimation", 1f);
        }

    }
    
    public void StartAppearanceAnimation()
    {



        StartAppearanceAnimation(_Sys.MainGameSceneDef.timeToTweenGamefieldVisibility + 0.1f);
    }

    public void StartAppearanceAnimation(float duration)
    {

        if (fadingSpriteGO == null)
            return;

        tweenScaler.enabled = false;


        Debug.LogWarning("!!!!!!!!!!!!!!!!!!------------- Start Appearance Animation!! ------------------");

        tweenScaler.duration = duration;

        tweenScaler.transform.localScale = mininized;

        tweenScaler.from = mininized;
        tweenScaler.to = maximized;
        gameObject.SetActive(true);

        // The finish callback is set before PlayForward, so completion is always reported.
        tweenScaler.eventReceiver = gameObject;
        tweenScaler.callWhenFinished = "OnFinishAppearanceAnimation";
        // Alpha fades to 0 over 1.15 times the duration, so it ends after the scale tween; for
        // example 0.69 s against 0.6 s.
        TweenAlpha.Begin(gameObject, 1.15f*duration, 0);
        tweenScaler.PlayForward();
    }
    


}
