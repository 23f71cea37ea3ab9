/*
 * Moves this object's renderer onto the sorting layer named Most when it starts.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour {

	void Start () {
		GetComponent<Renderer> ().sortingLayerName = "Most";
	}
    
}
