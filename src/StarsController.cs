/*
 * Shows a row of three stars whose cash rewards grow with the star number. SetStarRewards sets the
 * base amount and the labels, and UpdateStarsImages restores saved progress. RewardStarPrize pays
 * the cash for a given star, marks the star with a particle and moves the next-reward label on.
 * After the third star, the whole row resets three seconds later.
 */
using UnityEngine;

public class StarsController : MonoBehaviour
{
    [SerializeField]
    GameObject particle;
    [SerializeField]
    UILabel star1Label;
    [SerializeField]
    UILabel star2Label;
    [SerializeField]
    UILabel star3Label;
    [SerializeField]
    UILabel nextCoins;
    [SerializeField]
    UISprite emptyStar1;
    [SerializeField]
    UISprite emptyStar2;
    [SerializeField]
    UISprite emptyStar3;

    int firstStarReward;

    /// <summary>
    /// With a base of 900, the labels read 900, 1800 and 2700, and the next-reward label starts at
    /// 900.
    /// </summary>
    public void SetStarRewards(int firstStaReward)
    {
        this.firstStarReward = firstStaReward;
        this.star1Label.text = firstStarReward + string.Empty;
        this.star2Label.text = (firstStarReward*2) + string.Empty;
        this.star3Label.text = (firstStarReward * 3) + string.Empty;
        this.nextCoins.text = firstStarReward + string.Empty;
    }

    /// <summary>
    /// Only counts 1 and 2 enable stars. A count of 0, 3 or any other value leaves the sprites
    /// unchanged, so a saved count of 3 restores no stars.
    /// </summary>
    public void UpdateStarsImages(int count)
    {
        switch (count)
        {
            case 1:
                emptyStar1.enabled = true;
                SetNextRewardLabel(2);
                break;
            case 2:
                emptyStar1.enabled = true;
                emptyStar2.enabled = true;
                SetNextRewardLabel(3);
                break;
        }
    }

    /// <summary>
    /// Star n pays n times the base amount through GameController.AddData under cash. The third
    /// star also plays a sound and schedules RevertAllStars by its name, so renaming that method
    /// breaks the delayed reset.
    /// </summary>
    public void RewardStarPrize(int currentStarNumber)
    {
        switch (currentStarNumber)
        { 
            case 1 :
                GameController.AddData("cash", firstStarReward);
                emptyStar1.enabled = true;
                ShowParticle(emptyStar1.transform);
                SetNextRewardLabel(2);
                break;
            case 2:
                GameController.AddData("cash", firstStarReward*2);
                emptyStar2.enabled = true;
                ShowParticle(emptyStar2.transform);
                SetNextRewardLabel(3);
                break;
            case 3:
                GameController.AddData("cash", firstStarReward * 3);
                emptyStar3.enabled = true;
                ShowParticle(emptyStar3.transform);
                AudioBox.PlayAudio("Wheel3Stars");
                Invoke("RevertAllStars", 3f);
                break;
            default:
                Debug.Log("should never be happen");
                break;
        }
    }

    /// <summary>
    /// Any star number outside 1 to 3 falls back to the base reward.
    /// </summary>
    void SetNextRewardLabel(int starNumber)
    {
        if(starNumber > 0 && starNumber < 4)
        {
            this.nextCoins.text = (firstStarReward * starNumber) + string.Empty;
        }
        else
        {
            this.nextCoins.text = firstStarReward + string.Empty;
        }
    }

    /// <summary>
    /// Hides all three star sprites and shows the base reward again; it runs three seconds after
    /// the third star.
    /// </summary>
    public void RevertAllStars()
    {
       emptyStar1.enabled = false;
       emptyStar2.enabled = false;
       emptyStar3.enabled = false;
       nextCoins.text = firstStarReward + string.Empty;
    }

    /// <summary>
    /// Creates the particle prefab as a child of the given star and centres it on that star.
    /// </summary>
    void ShowParticle(Transform t)
    {
        GameObject part = (GameObject)Instantiate(particle);
        if (part != null)
        {
            part.transform.parent = t;
            part.transform.localPosition = Vector3.zero;
        }

        Invoke("ShowStar",1f);
    }


    void ShowStar()
    {
    }
}
