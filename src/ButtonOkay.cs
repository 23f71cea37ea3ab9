/*
 * Holds a message controller reference; its click handler has no body.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Close Message Screen")]
public class ButtonOkay : MonoBehaviour {

    public MessageController messageController;


    private void OnClick()
    {
    }
}
