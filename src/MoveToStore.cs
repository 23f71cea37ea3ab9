/*
 * Button that returns a placed decoration to the inventory. SetLongPressTransform must be given
 * the decoration first. A click then marks it as an inventory item, has the server manager move it
 * by name, destroys its object and calls onMoveDone, which must be assigned.
 */
using UnityEngine;

public class MoveToStore : MonoBehaviour {
    public delegate void OnMoveDone();
    public OnMoveDone onMoveDone;
    private Transform objTransform;

    public void SetLongPressTransform(Transform t) {
        objTransform = t;

    }
    void OnClick() {

        MoveObject();
    }

    private void MoveObject() {
        DecorationController _decoController = objTransform.GetComponent<DecorationController>();
        AddDecorationToStore(_decoController);
        onMoveDone();
    }

    private void AddDecorationToStore(DecorationController decorationController) {
        
        Decoration _decoration = decorationController.GetDecoration();
        _decoration.IsInventoryItem = true;
        ServerGameManager.getInstance().MoveDecorationInInventory(_decoration.Name , true);
        Destroy(decorationController.gameObject);
    }

}
