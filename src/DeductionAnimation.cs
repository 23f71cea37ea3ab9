/*
 * Spawns floating icon-and-text pops that drift vertically across the screen. The pops are copies
 * of two template objects found by name in Start. Start also publishes the component through a
 * static instance. The class also offers helpers that schedule asset unloading with garbage
 * collection, and that restore the system sleep timeout.
 */
using UnityEngine;
using System.Collections;

public class DeductionAnimation : MonoBehaviour {

	/// <summary>
	/// This is set only in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static DeductionAnimation instance;
	GameObject screenIcon,screenText;

	// Use this for initialization
	void Start () {
		instance=this;
		// These are the templates that are cloned for each pop. If either is missing from the
		// scene, the clones in ShowDeductionAnimation fail.
		screenIcon=GameObject.Find("Sprite OnScreenIcon");
		screenText=GameObject.Find("Label OnScreenIconText");
	}
	void PlaySound()
	{
		AudioBox.PlayAudio("pop");
	}
	/// <summary>
	/// This is a coroutine and must be run with StartCoroutine. It waits startAfterTime seconds,
	/// clones both templates under parentObj (or under the templates' own parent when parentObj is
	/// null), and tweens each clone to yPosition.
	/// </summary>
	public IEnumerator ShowDeductionAnimation(float startAfterTime,Vector3 positionFrom,float yPosition,float speed,float delay,string spriteName,string message,Transform parentObj=null)
	{
		yield return new WaitForSeconds(startAfterTime);
		
		GameObject OnScreenIcon=Instantiate(screenIcon)as GameObject;

		if(parentObj==null)
		{
			OnScreenIcon.transform.parent=screenIcon.transform.parent;
		}else
		{
			OnScreenIcon.transform.parent=parentObj;
		}
		OnScreenIcon.transform.localScale=screenIcon.transform.localScale;
		// z is forced to -1.5 whatever z positionFrom carries.
		OnScreenIcon.transform.position=new Vector3(positionFrom.x,positionFrom.y,-1.5f);
		OnScreenIcon.GetComponent<OnScreenIconController>().SetAlpha(3);
		UISprite spr=OnScreenIcon.GetComponent<UISprite>();
		spr.spriteName=spriteName;
		spr.MakePixelPerfect();
		// Any sprite whose name contains "gold" is rescaled to 1.5 after MakePixelPerfect, which
		// overrides the template scale copied above.
		if(spriteName.Contains("gold"))
		{
			OnScreenIcon.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
		}
		
		Hashtable h=new Hashtable();
		h.Add("y",yPosition);
		h.Add("name", "iconMoving");
		h.Add("speed",speed);
		h.Add("delay", delay);
		h.Add("easetype", "linear");
		iTween.MoveTo(OnScreenIcon,h);
		

		GameObject OnScreenIconText=Instantiate(screenText)as GameObject;
		
		if(parentObj==null)
		{
			OnScreenIconText.transform.parent=screenText.transform.parent;
		}else
		{
			OnScreenIconText.transform.parent=parentObj;
		}
		OnScreenIconText.transform.localScale=screenText.transform.localScale;
		// The text starts 0.25 units below the icon. Both use the same speed and delay, so they
		// keep that gap while moving.
		OnScreenIconText.transform.position=new Vector3(positionFrom.x,positionFrom.y - 0.25f,-1.5f);
		OnScreenIconText.GetComponent<UILabel>().text=message;
		OnScreenIconText.GetComponent<OnScreenIconController>().SetAlpha(3);
		
		Hashtable h1=new Hashtable();
		h1.Add("y",yPosition);
		h1.Add("name", "iconMoving");
		h1.Add("speed",speed);
		h1.Add("delay", delay);
		h1.Add("easetype", "linear");
		// The label tween uses its own table, h1, with the same values as the icon's.
		iTween.MoveTo(OnScreenIconText,h1);
	}
	
	public void UpdateNewspaperDataOutside()
	{
	}
	public void CleanMemoryAfterTime(int time = 0)
	{
		// The delay is in seconds. With the default of 0, the cleanup is scheduled with no delay.
		Invoke ("CleanUp", time);
	}
	void CleanUp()
	{
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	public void EnableSleepTimeout()
	{
		// After 25 seconds, the screen falls back to the device's own sleep setting.
		Invoke ("EnableSleepTimeoutTimer", 25f);
	}
	void EnableSleepTimeoutTimer()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
}
