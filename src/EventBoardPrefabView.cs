/*
 * Shows a countdown and a description on an event board. While an event is running it counts down
 * to the manager's saved expiry time, and otherwise to the time the next event unlocks. Start
 * finds the EventManager by tag. ShowTime then chooses the target time and starts a one-second
 * repeating tick that lowers a shared seconds counter. When the counter reaches zero, the tick
 * calls ShowTime and ShowEventDescription again, which switches to the next phase.
 */
using UnityEngine;
using System;

public class EventBoardPrefabView : MonoBehaviour {

	public UILabel timeLeft;
	public UILabel eventDescription;
	public UILabel comingSoonTime;
	
	private EventManager eventManager;
	/// <summary>
	/// Seconds left in the current countdown. It is set by both Show methods and lowered by one on
	/// each SetRemainingTimeText call.
	/// </summary>
	private long remaingTimeInSeconds;
	
	public void Start()
	{
		GameObject eventManagerObj = GameObject.FindGameObjectWithTag("EventManager");
		
		if(eventManagerObj != null)
		{
			eventManager = eventManagerObj.GetComponent<EventManager>();
		}
		
		ShowTime();
		ShowEventDescription();
	}
	
	
	private void ShowEventExpiryTime()
	{
		long savedTime = eventManager.GetSavedTime();
		long currentTime = GFUtil.GetServerTime().Ticks ;
		
		if(currentTime < savedTime)
		{
			
			// Only whole seconds survive the division below, so a gap of 35,000,000 ticks gives 3
			// seconds.
			savedTime = savedTime - currentTime ;   // in ticks (100 ns each)
			// get seconds from ticks
			remaingTimeInSeconds = savedTime / TimeSpan.TicksPerSecond;
			// The earlier repeating tick is cancelled first, so restarting the countdown never
			// leaves two ticks lowering the same counter.
			CancelInvoke("SetRemainingTimeText");

			// A delay of 0 draws the first value at once; after that the label changes every
			// second.
			InvokeRepeating("SetRemainingTimeText",0f,1f);
		}else
		{
			
		}
	}

	/// <summary>
	/// Works the same way as ShowEventExpiryTime, but counts down to the event's unlock time; if
	/// that time has already passed, nothing is scheduled.
	/// </summary>
	private void ShowEventComingTime()
	{
		long savedTime = eventManager.GetEventLockedTime();
		long currentTime = GFUtil.GetServerTime().Ticks ;
		
		if(currentTime < savedTime)
		{
			savedTime = savedTime - currentTime ;   // in ticks (100 ns each)
			// get seconds from ticks
			remaingTimeInSeconds = savedTime / TimeSpan.TicksPerSecond;
			CancelInvoke("SetRemainingTimeText");
			
			InvokeRepeating("SetRemainingTimeText",0f,1f);
		}else
		{
			
		}
	}
	
	void SetRemainingTimeText()
	{
		// The repeating tick is not cancelled in the else branch, so each later tick lands here
		// again and re-checks both times until one lies in the future.
		if(remaingTimeInSeconds > 0)
		{
			timeLeft.text =  MathUtil.getFormattedTimeErrandBoy(remaingTimeInSeconds);
			remaingTimeInSeconds--;
		}else
		{
			ShowTime();
			ShowEventDescription();
		}
	}

	private void ShowTime()
	{
		string eventName = eventManager.GetCurrentEventName();
		
		// An empty current event name means no event is running, so the board counts down to the
		// next unlock instead.
		if(eventName.Equals(string.Empty))
		{
			ShowEventComingTime();
		}else
		{
			ShowEventExpiryTime();
		}
	}
	
	private void ShowEventDescription()
	{
		// The text is chosen by comparing GFUtil's active event name with the enum member names;
		// any other name shows the coming-soon text.
		if(GFUtil.GetActiveEventName().Equals(EventManager.Events.OfferDoubleCoins.ToString()))
		{
			eventDescription.text = "The event is here! There is a big concert in town!!! All costumer sales completed during this event will give you double coin rewards. Now get those green thumbs on, the peeps really need you!  ";
		}else if(GFUtil.GetActiveEventName().Equals(EventManager.Events.PlaneDoubleCoins.ToString()))
		{
			eventDescription.text = "There's a shortage overseas!!! All plane sales completed during this event will give you double coin rewards. Now get those green thumbs on, the peeps really need you!"  ;
		}	else
		{
			eventDescription.text = "Event coming soon, stay tuned!"  ;
		}
	}
	
}
