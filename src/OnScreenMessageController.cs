/*
 * Floating message label. MakeActive shows it at alpha 1.5, and each frame it loses 0.006 alpha
 * and rises 0.1 local units. It goes inactive after about 250 frames and stays transparent while
 * inactive.
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/On Screen Message")]
public class OnScreenMessageController : MonoBehaviour
{
	public UILabel label;

	public bool _active;

	private void Start()
	{
		this.label = base.gameObject.GetComponent<UILabel>();
	}

	private void Update()
	{
		if (this._active)
		{
			this.label.alpha -= 0.006f;
			Vector3 localPosition = base.transform.localPosition;
			localPosition.y += 0.1f;
			base.transform.localPosition = localPosition;
			if (this.label.alpha < 0f)
			{
				this._active = false;
			}
		}
		else
		{
			this.label.alpha = 0f;
		}
	}

	public void MakeActive()
	{
		this._active = true;
		this.label.alpha = 1.5f;
	}
}
