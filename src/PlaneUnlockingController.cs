/*
 * Holds the plane's unlock flag in PlayerPrefs: Start caches the sprite and collider, reads the
 * plane's unlock cost and level from MachineManagerXML, loads the flag, and from then on writes it
 * back once a second.
 */
using UnityEngine;

[AddComponentMenu("Briberia Ixsazo/PlaneUnlockingController")]
public class PlaneUnlockingController : MonoBehaviour {
	public GameObject planeContainerTarget;
	private UISprite sprite;
	private BoxCollider boxCollider;
	public int unlocked;
	public int unlockingPrice;
	public int unlockingLevel;
	public UISprite explanationMark;
		
	// Use this for initialization
	void Start () {

		sprite = GetComponent<UISprite>();
		boxCollider = GetComponent<BoxCollider>();
		unlockingPrice = MachineManagerXML.GetUnlockingCost("plane");
		unlockingLevel = MachineManagerXML.GetUnlockingLevel("plane");
		InvokeRepeating("SaveData", 0.0f, 1.0f);

		LoadData();
	}

	public void OnClick () {
	}
	
	
	public void Update () {
	}
	
	public void SetUnlocking () {

	}

	public void LoadData () {
		// A missing key reads as 0.
		unlocked = PlayerPrefs.GetInt ("GanjaFarm_PlaneUnlocked");
		SetUnlocking();
	}

	public void SaveData () {
		
		PlayerPrefs.SetInt ("GanjaFarm_PlaneUnlocked", unlocked);

	}
}
