/*
 * Replays a sprite animation 3 seconds after start, then 5 seconds after each AnimationDone call.
 * A click does one of two things. On a friend's farm it shows a "Tree of Life" message at this
 * object's position. Otherwise it plays a tap sound, disables grid touches and loads the
 * Achievements scene additively.
 */
using UnityEngine;

[AddComponentMenu("Custom Components/GanjaManAnimation")]
public class GanjaManAnimation : MonoBehaviour
{
	public UISpriteAnimationWithFinish spriteAnimation;
	float animationFrame;
	bool isAchievementsOpen=false;

	// Use this for initialization
	void Start () 
	{
		Invoke("PlayAgain",3);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void AnimationDone()
	{
		Invoke("PlayAgain",5);
	}
	
	void PlayAgain()
	{
		// Re-enabling the component and resetting it restarts the animation from its first frame.
		spriteAnimation.enabled=true;
		spriteAnimation.Reset();
	}
	
	void OnClick()
	{
		if(GameController.GetGameDataController().IsOnFriend)
		{
			GameController.DisplayOnScreenMessage("Tree of Life",transform.position.x,transform.position.y);
		}
		else
		{
			AudioBox.PlayAudio("tap");
			if(!isAchievementsOpen)
			{
				// This flag blocks repeated additive loads from quick taps. It is cleared by a
				// timer after one second, not when the Achievements scene closes.
				isAchievementsOpen=true;
				GameController.GridMovement.DisableTouchesCount();
				Application.LoadLevelAdditive("Achievements");
				Invoke("ResetAchievements",1);
			}
		}
	}
	void ResetAchievements()
	{
		isAchievementsOpen=false;
	}
	
}
