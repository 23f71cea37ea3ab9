/*
 * Plays a pop-in on a target when animations are enabled: iTween.ScaleFrom starts it at 0.01 on
 * each axis and scales it back to its current size over one second, after a 0.1 second delay, with
 * elastic easing.
 */
using UnityEngine;
using System.Collections;

public class scaleItems : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Open(GameObject scaleTarget)
    {
        if (GameController.Settings.animations)
        {
            Hashtable tableInSceneSH = new Hashtable();
            tableInSceneSH.Add("x", 0.01f);
            tableInSceneSH.Add("y", 0.01f);
            tableInSceneSH.Add("z", 0.01f);
            tableInSceneSH.Add("time", 1);
            tableInSceneSH.Add("delay", 0.1f);
            tableInSceneSH.Add("easetype", "easeOutElastic");
            iTween.ScaleFrom(scaleTarget, tableInSceneSH);
        }
    }	
}
