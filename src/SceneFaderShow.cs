/*
 * Plays the scene fader in response to global notifications: the hiding notification runs the
 * hiding animation, and the appearance notification runs the appearance one. The fader is created
 * once from the prefab as a sibling of this object and reused on later calls. A SceneFaderAnimator
 * is added to it if it lacks one.
 */
using UnityEngine;


public class SceneFaderShow : _SysNs.GlobalNotificationListener
{
    public GameObject SceneFaderPrefab;

    private GameObject sceneFader;


    void AnimateFading(bool fadingDirection)
    {

        // With no prefab assigned, only an error is logged and no fade plays.
        if (SceneFaderPrefab == null)
            {
            Debug.LogError("Not filled prefab for SceneFader");
            return;
            }

        if (sceneFader != null)
            {
            // The reused fader is deactivated first; the animator's start methods activate it
            // again once they find a sprite.
            sceneFader.SetActive(false);
            }
        else
            {
            sceneFader = Instantiate(SceneFaderPrefab) as GameObject;
            sceneFader.SetActive(false);

            sceneFader.name = SceneFaderPrefab.name;
            // Assigning the parent keeps the world position, so position and scale are then reset
            // to place the fader at the parent's origin at unit scale.
            sceneFader.transform.parent = transform.parent;
            sceneFader.transform.localPosition = Vector3.zero;
            sceneFader.transform.localScale = Vector3.one;
            }

        

        SceneFaderAnimator tweener = NGUITools.AddMissingComponent<SceneFaderAnimator>(sceneFader);

        if (fadingDirection)
            {
            tweener.StartHidingAnimation();
            }
        else
            {
            tweener.StartAppearanceAnimation();
            }

    }
    protected override void OnNotification(GlobalNotifier.NotificationId id)
    {
        switch (id)
        {
            case GlobalNotifier.NotificationId.DoFaderSceneHidingAnimation:
                AnimateFading(true);
                    break;
            case GlobalNotifier.NotificationId.DoFaderSceneAppearanceAnimation:
                AnimateFading(false);
                    break;
            default:
                    break;
        }
    }

    void Update()
    {
        
    }
}
