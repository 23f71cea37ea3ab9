/*
 * Fades a speech balloon with an item icon in and out in an endless cycle while its object is
 * active.
 */
using System.Collections;
using UnityEngine;

public class ErrandBoyBallon : MonoBehaviour
{
	public UISprite itemSprite;

	public UISprite ballonSprite;

	public void ShowErrandBoyBallon(string iconSpriteName)
	{
		// Null or empty names leave the balloon unchanged.
		if (iconSpriteName != null && iconSpriteName.Length > 0)
		{
			itemSprite.spriteName = iconSpriteName;
			ballonSprite.alpha = 0f;
			base.gameObject.SetActive(true);
			StartCoroutine(ShowBallonAnimation());
		}
	}

	public void HideErrandBoyBallon()
	{
		// An inactive object cannot run coroutines, so hiding one that is already off does
		// nothing.
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(HideBallonAnimation());
		}
	}

	private IEnumerator ShowBallonAnimation()
	{
		yield return new WaitForSeconds(2f);
		ballonSprite.alpha = 0f;
		// Steps of 0.15 every 0.03 s reach full opacity in 7 steps. After 3 s it hides, and the
		// hide restarts this show, making a loop.
		while (ballonSprite.alpha < 1f)
		{
			yield return new WaitForSeconds(0.03f);
			ballonSprite.alpha += 0.15f;
		}
		ballonSprite.alpha = 1f;
		Invoke("HideErrandBoyBallon", 3f);
	}

	private IEnumerator HideBallonAnimation()
	{
		if (ballonSprite == null)
		{
			yield break;
		}
		ballonSprite.alpha = 1f;
		while (ballonSprite.alpha > 0f)
		{
			yield return new WaitForSeconds(0.03f);
			ballonSprite.alpha -= 0.15f;
		}
		ballonSprite.alpha = 0f;
		yield return new WaitForSeconds(1f);
		StartCoroutine(ShowBallonAnimation());
	}
}
