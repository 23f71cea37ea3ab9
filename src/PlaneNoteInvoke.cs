/*
 * Delays a call back into a PlaneOrderView: when the delay ends it passes the stored note index to
 * RefreshAfterDiscardTimeCompleted, unless the index is unset, and then removes itself.
 */
using UnityEngine;

public class PlaneNoteInvoke : MonoBehaviour
{
    private PlaneOrderView planeOrderView;
    private int index = -1;

    public void SetInvokeForMinutes(long minutes, int selectedNoteId, PlaneOrderView view)
    {
        this.Invoke("DiscardTimeComplete", minutes);
        index = selectedNoteId;
        planeOrderView = view;
    }

    private void DiscardTimeComplete()
    {
        if (planeOrderView != null && index != -1)
        {
            planeOrderView.RefreshAfterDiscardTimeCompleted(index);
        }

        Destroy(this);
    }
}
