/*
 * Offers a one-time reward of 10 diamonds, tracked by a PlayerPrefs flag: Start shows the reward
 * button while it is unclaimed, otherwise the OK button.
 */
using UnityEngine;

public class SupportUsView : MonoBehaviour
{
    [SerializeField] private GameObject okButton = null;
    [SerializeField] private GameObject rewardButton = null;
    public CloseAndScaleButton closeAndScaleButton;
    private void Start()
    {
        if(PlayerPrefs.GetInt("gfVersionGiftAssigned", 0) == 0)
        {
            rewardButton.SetActive(true);
            okButton.SetActive(false);
        }
        else
        {
            rewardButton.SetActive(false);
            okButton.SetActive(true);
        }
    }

    public void AssignReward()
    {
        if(PlayerPrefs.GetInt("gfVersionGiftAssigned", 0) == 0)
        {
            // The flag is set before the diamonds are granted, so repeat calls read 1 and do
            // nothing.
            PlayerPrefs.SetInt("gfVersionGiftAssigned", 1);
            GameStateManager.Instance().User.setDiamonds(10, arithMatic.add);
            OnGridBox.Instance.removeFromGrid();
            closeAndScaleButton.Close();
        }
    }
}
