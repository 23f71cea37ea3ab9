/*
 * Fades a UISprite's alpha by adding a temporary FadeAnimation component to its object: FadeOut
 * goes from opaque to transparent and FadeIn the reverse, after a delay. Unity runs Start after
 * the static method has set the fields. Start launches an iTween value tween whose update callback
 * sets the alpha and whose completion callback removes the component.
 */
using UnityEngine;


[AddComponentMenu ("Sample Author/FadeOutAnimation")]
public class FadeAnimation : MonoBehaviour
{

        public float fr;
        public float to;
        public float duration;
        public float delay;

        UISprite sprite;

        public static void FadeOut (GameObject target, float newDuration, float newDelay)
        {

                FadeAnimation fadeAnimation = target.AddComponent<FadeAnimation> ();

                // Values run on a 0 to 1000 scale and are divided by 1000 in the update, so 500
                // gives alpha 0.5.
                fadeAnimation.fr = 1000;
                fadeAnimation.to = 0;
                fadeAnimation.duration = newDuration;
                fadeAnimation.delay = newDelay;

        }

        public static void FadeIn (GameObject target, float newDuration, float newDelay)
        {

                FadeAnimation fadeAnimation = target.AddComponent<FadeAnimation> ();

                fadeAnimation.fr = 0;
                fadeAnimation.to = 1000;
                fadeAnimation.duration = newDuration;
                fadeAnimation.delay = newDelay;

        }

        void Start ()
        {

                // The target needs a UISprite, since the update callback writes its alpha.
                sprite = gameObject.GetComponent<UISprite> ();
                // iTween calls both callbacks on this object by name, so renaming them breaks the
                // fade.
                iTween.ValueTo (gameObject, iTween.Hash ("from", fr, "to", to, "time", duration, "delay", delay, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "tweenOnCompleteCallBack", "easetype", iTween.EaseType.easeOutQuad));

        }

        void tweenOnUpdateCallBack (float newValue)
        {

                sprite.alpha = newValue / 1000f;
             
        }

        /// <summary>
        /// Raises the tween complete call back event.
        /// </summary>
        public void tweenOnCompleteCallBack ()
        {

                Destroy (gameObject.GetComponent<FadeAnimation> ());

        }

}
