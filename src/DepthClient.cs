/*
 * On start, sets its widget's NGUI depth to the base for its depth type plus rowId; for example,
 * TileHolder (36) with rowId 2 gives 38. Objects without a UIWidget are left alone.
 */
using UnityEngine;

public class DepthClient : MonoBehaviour 
{
    public DepthController.DepthTypes DepthTypeId;
    public int rowId;

	void Start() 
	{
        UIWidget uiWidget = GetComponent<UIWidget>();
        if(uiWidget != null)
        {
            uiWidget.depth = DepthController.@get(DepthTypeId) + rowId;
        }
	}
}
