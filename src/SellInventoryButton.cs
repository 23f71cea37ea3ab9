using UnityEngine;

/// <summary>
/// Click handler that currently does nothing.
/// </summary>
public class SellInventoryButton : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
	
	}
}
