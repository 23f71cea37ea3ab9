/*
 * When clicked, shows a popup with the header, message and button text set in the Inspector;
 * hideComp hides this component from the Inspector.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Display A Message")]
public class ButtonDisplayMessage : MonoBehaviour {

    public string Header;
    public string Message;
    public string Okay;

    public bool hideComp = false;

    private void OnClick()
    {
        GameController.PopupMessage(Header, Message, Okay);
    }
    public void OnDrawGizmos()
    {
        if (hideComp)
        {
            this.hideFlags = HideFlags.HideInInspector;
        }
    }
}
