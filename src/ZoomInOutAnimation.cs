/*
 * Scales this object back and forth between its starting scale and zoomedScale forever, using a
 * linear ping-pong loop.
 */
using UnityEngine;
using System.Collections;

public class ZoomInOutAnimation : MonoBehaviour {

	[SerializeField]
	private Vector3 zoomedScale;

	// Use this for initialization
	void Start () 
	{
		PlayZoomInOutAnim ();
	}
	void PlayZoomInOutAnim()
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("scale", new Vector3 (zoomedScale.x, zoomedScale.y, 0f));
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("looptype", iTween.LoopType.pingPong);
		hash.Add ("speed", 0.9f);
		// The target z scale is always 0, whatever zoomedScale.z holds. Each leg of the ping-pong
		// takes 0.9 seconds.
		LeanTween.scale (this.gameObject, new Vector3 (zoomedScale.x, zoomedScale.y, 0f), 0.9f).setEase(LeanTweenType.linear).setLoopPingPong();
	}

}
