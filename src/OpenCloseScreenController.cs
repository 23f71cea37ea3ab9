/*
 * Opening pop for a screen. On start, iTween scales target up from 0.01 on every axis to its
 * current scale over duration seconds, after a 0.1 second delay, with an elastic ease-out.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Studio Tools/OpenCloseScreenController")]
public class OpenCloseScreenController : MonoBehaviour {

    public GameObject target;
    public float duration;

    void Start() {
        Hashtable hash = new Hashtable();
        hash.Add("x",0.01f);
        hash.Add("y",0.01f);
        hash.Add("z",0.01f);
        hash.Add("time", duration);
        hash.Add("delay", 0.1f);
        hash.Add("easetype", "easeOutElastic");
        iTween.ScaleFrom(target, hash);
    }
}
