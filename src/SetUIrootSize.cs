using UnityEngine;

[AddComponentMenu ("Sample Author/SetUIrootSize")]
public class SetUIrootSize:MonoBehaviour
{
		public UIRoot root;
		// Use this for initialization
		public void Start ()
		{
				// Overwrites any root assigned in the inspector.
				root = gameObject.GetComponent<UIRoot> ();
		}
	
		// Update is called once per frame
		public void Update ()
		{
				// Copied every frame, so changes to GameController.screenHeight take effect at
				// once.
				root.maximumHeight = GameController.screenHeight;	

		}
}
