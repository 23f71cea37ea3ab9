using UnityEngine;

public class LoadInappProductData : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The product data request is skipped when the billing instance does not exist yet.
		if(GanjaFarmerIAB.instance!=null)
		{
			GanjaFarmerIAB.instance.RequestProductData ();
		}
	}
}
