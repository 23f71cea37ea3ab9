/*
 * Handles a click on the reward animation. It plays a sound and fires the static onAnimationFinish
 * callback. It then uses two PlayerPrefs counters to choose whether the wheel is filled with
 * special or regular prizes.
 */
using UnityEngine;

public class WheelAnimationListener : MonoBehaviour
{
    const string SPECIAL_WHEEL_COUNTER_KEY = "SpecialWheelCounter"; 
    const string SPECIAL_WHEEL_KEY = "WheelCounter"; 

    public delegate void OnAnimationFinish();
    public static OnAnimationFinish onAnimationFinish;

    public void OnAnimationClick()
    {
        AudioBox.PlayAudio("unlockupgrade");
        // The callback must be assigned first, or this call throws; WheelController.Start assigns
        // it.
        onAnimationFinish();
        CheckWheelCounterForSpecialPrizes();
    }

    void CheckWheelCounterForSpecialPrizes()
    {
        int currentCount = PlayerPrefs.GetInt(SPECIAL_WHEEL_KEY,0);
        int requireTimesForSplWheel = PlayerPrefs.GetInt(SPECIAL_WHEEL_COUNTER_KEY, 1);

        int specialPrizeWheelCounter = 0;
        // The key used is the first one the dictionary enumerates, or 0 when the dictionary is
        // empty or null.
        if (UnlockItemsManager.specialItemDic != null && UnlockItemsManager.specialItemDic.Count > 0)
        {
            foreach (int key in UnlockItemsManager.specialItemDic.Keys)
            {
                specialPrizeWheelCounter = key;
                break;
            }
        }

        // With a key of 5 and WheelCounter at 4, the special wheel loads three clicks in a row
        // while SpecialWheelCounter goes 1, 2, 3. WheelCounter then becomes 5 and the other
        // counter resets to 1. At 5 a regular wheel loads and the count becomes 6; at 6 the count
        // drops back to 1.
        if (currentCount + 1 == specialPrizeWheelCounter)
        {
            WheelManager.getInstance().PopulateSpecialPrizeFortuneWheelMetaData();
            if (requireTimesForSplWheel > 2)
            {
                PlayerPrefs.SetInt(SPECIAL_WHEEL_KEY, currentCount + 1);
                //Reset to 1
                PlayerPrefs.SetInt(SPECIAL_WHEEL_COUNTER_KEY, 1);
            }
            else
            {
                PlayerPrefs.SetInt(SPECIAL_WHEEL_COUNTER_KEY, requireTimesForSplWheel + 1);
            }          
        }
        else if(currentCount > specialPrizeWheelCounter )
        {
            WheelManager.getInstance().PopulateFortuneWheelMetaData();
            PlayerPrefs.SetInt(SPECIAL_WHEEL_KEY,1);
        }
        else
        {
            WheelManager.getInstance().PopulateFortuneWheelMetaData();
            PlayerPrefs.SetInt(SPECIAL_WHEEL_KEY, currentCount+1);
        }
    }

}
