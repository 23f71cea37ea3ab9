/*
 * Turns a tapped balloon into one random coin or experience reward, then fades it out and destroys
 * it.
 */
using System.Collections;
using UnityEngine;

public class DiscountBallonView : MonoBehaviour
{
	private bool rewardGiven;

	private void OnClick()
	{
		// The flag makes later taps during the fade give nothing.
		if (rewardGiven)
		{
			return;
		}
		rewardGiven = true;
		AssignRandomReward();
		StartCoroutine(FadeOutAndDestroy());
	}

	private IEnumerator FadeOutAndDestroy()
	{
		UISprite sprite = GetComponent<UISprite>();
		sprite.alpha = 1f;
		// Alpha falls 0.03 per step, with at least 0.01 s between steps, so about 34 steps pass
		// before the object is destroyed.
		while (sprite.alpha > 0f)
		{
			yield return new WaitForSeconds(0.01f);
			sprite.alpha -= 0.03f;
		}
		sprite.alpha = 0f;
		yield return null;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void AssignRandomReward()
	{
		// Integer Range excludes its upper bound, so values 1 to 4 are picked, one per case: 100
		// or 500 coins, 150 or 500 experience.
		int reward = UnityEngine.Random.Range(1, 5);
		switch (reward)
		{
		case 1:
			GameController.MoveOnScreenIcon(base.transform.position, new Vector2(0f, 2.5f), 8f, 0f, "icon_gold", "+ " + 100 + " ", null);
			GameStateManager.Instance().User.setCoins(100, arithMatic.add);
			break;
		case 2:
			GameController.MoveOnScreenIcon(base.transform.position, new Vector2(0f, 2.5f), 8f, 0f, "icon_gold", "+ " + 500 + " ", null);
			GameStateManager.Instance().User.setCoins(500, arithMatic.add);
			break;
		case 3:
			GameController.MoveOnScreenIcon(base.transform.position, new Vector2(0f, 2.5f), 8f, 0f, "icon_exp", "+ " + 150 + " ", null);
            GameController.AddData("exp", 150);
			break;
		case 4:
			GameController.MoveOnScreenIcon(base.transform.position, new Vector2(0f, 2.5f), 8f, 0f, "icon_exp", "+ " + 500 + " ", null);
            GameController.AddData("exp", 500);
			break;
		}
	}
}
