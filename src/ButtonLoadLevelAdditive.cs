using UnityEngine;


[AddComponentMenu("GanjaFarm/Buttons/Load Level Additive")]
public class ButtonLoadLevelAdditive : MonoBehaviour
{
    public string sceneName;

    // Flag added to know whether game scene currently active / background or not
    public bool IsLoadingPrevented;
    private void OnClick()
    {
        if (IsLoadingPrevented)
        {
            return;
        }
        if (GameController.GridMovement != null)
        {
            // Touches are switched off before the scene is added on top, so the farm grid stays
            // still under it.
            GameController.GridMovement.DisableTouchesCount();
        }
        AudioBox.PlayAudio("tap");
        Application.LoadLevelAdditive(sceneName);
    }
}
