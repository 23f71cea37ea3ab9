using UnityEngine;

/// <summary>
/// Rewrites the label every frame, so it always reflects the current diamond count.
/// </summary>
public class DiamondsText : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		GetComponent<TextMesh>().text = GameStateManager.Instance().User.Diamonds+" Diamonds";
	}
}
