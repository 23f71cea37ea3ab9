/*
 * On click, runs the static castOffBoat callback, then closes the popup through closeButton.
 */
using UnityEngine;

public class CastOffUI : MonoBehaviour {
    public delegate void CastOffBoat();

    public CloseAndScaleButton closeButton;
    public static CastOffBoat castOffBoat;

    void OnClick()
    {
	   castOffBoat();
	   closeButton.Close();
	   
    }
}
