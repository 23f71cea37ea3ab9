/*
 * Popup that shows the last completed achievement name, then destroys its grandparent object after
 * five seconds.
 */
using UnityEngine;

public class AchievementsCompleted : MonoBehaviour
{
	[SerializeField]
	private UILabel _name;

	void Start()
	{
		_name.text = AchievementsManager.getInstance().CompletedAchievementName;
		
		Invoke("removePopup", 5);
	}
	
	void removePopup()
	{
		Destroy(transform.parent.parent.gameObject);
	}
}
