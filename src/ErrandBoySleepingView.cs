/*
 * Sleeping dialog that counts down to the controller's locked-until time and closes itself when
 * the count runs out. Start computes the remaining whole seconds from server ticks, and a
 * once-per-second repeating call updates the label.
 */
using UnityEngine;

public class ErrandBoySleepingView : MonoBehaviour {

	[SerializeField]
	private UILabel remainingTime;

	[SerializeField]
	private CloseAndScaleButton closeButton;

    private ErrandBoyController errandBoyController;

	private long remaingTimeInSeconds;


	// Use this for initialization
	void Start () {

        GameObject objController =  GameObject.FindGameObjectWithTag("ErrandBoyController");

		if (objController != null)
		{
            errandBoyController = objController.GetComponent<ErrandBoyController>();
		}
		// This relies on the controller having been found above, because ShowRemainingTime calls
		// it directly.
		ShowRemainingTime();
	}

	private void ShowRemainingTime()
	{
		long lockedTillTime = errandBoyController.GetLockedHoursTime();
		long currentTime = GFUtil.GetServerTime().Ticks;

		if (currentTime < lockedTillTime) {

			lockedTillTime = lockedTillTime - currentTime;

			// Whole seconds only; for example, 35,000,000 ticks gives 3.
			long remaingSeconds = lockedTillTime / System.TimeSpan.TicksPerSecond;

			remaingTimeInSeconds = remaingSeconds;
			
            InvokeRepeating ("SetRemainingTimeText", 0, 1.0f); 

		} else {

		}

	}

	private void SetRemainingTimeText()
	{
        // Because the check is greater than -1, a final 0 is also displayed. The tick after that
        // closes the dialog.
        if (remaingTimeInSeconds > -1)
		{
			remainingTime.text = MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
			remaingTimeInSeconds--;
		}
        else
        {
            closeButton.Close();
        }
	}
	
	
}
