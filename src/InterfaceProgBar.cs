/*
 * Drives a slider from the user's experience toward the goal. The static field points to the last
 * instance that ran Awake, and the first update runs four seconds after Start.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Interface/Progress Bar")]
public class InterfaceProgBar : MonoBehaviour
{
	[SerializeField]
	private UISlider uislider;
	public static InterfaceProgBar progressBar;
	private void Awake()
	{
		progressBar = this;
	}

	// Use this for initialization
	private void Start()
	{
		uislider = base.gameObject.GetComponent<UISlider>();
		Invoke("UpdateExperience", 4f); 
	}

	public void UpdateExperience()
	{
		float progress = (float)GameStateManager.Instance().User.Xp / (float)GameStateManager.Instance().User.GoalXp;
		// Rounds to two decimals: 37 of 120 XP gives 0.3083, shown as 0.31.
		uislider.sliderValue = Mathf.Round(progress * 100f) / 100f;
	}
}
