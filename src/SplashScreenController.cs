/*
 * Runs the opening splash. It animates the logo and the loading label with iTween and LeanTween,
 * plays a sound after 1 second and starts the startLoading coroutine. Three seconds in, the
 * coroutine either shows the loading screen, when the tutorial-skip key exists, or additively
 * loads the intro scene. It then sets doneLoading, which makes Update fade the background, and
 * destroys this object one second later.
 */
using Prime31;
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Studio Tools/SplashScreenController")]
public class SplashScreenController : MonoBehaviour
{
	public GameObject logo;

	public GameObject loadingLable;

	public GameObject background;

	public UISprite backgroundSprite;

	public GameObject loadingPrefab;

	public bool SkipIntro;

	public bool doneLoading;

	public string introScreenName = "IntroMovie";

	private void PlaySound()
	{
		base.gameObject.GetComponent<UIPlaySound>().Play();
	}

	private void PlayLoadingSound()
	{
		this.loadingPrefab.SetActive(true);
	}

	private void Start()
	{
		// Authenticates with Play Game Services only when the stored connect flag is 1; a missing
		// key reads as 0.
		if (PlayerPrefs.GetInt("gf_googleConnect_key", 0) == 1)
		{
			PlayGameServices.authenticate();
		}
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during loading.
		Screen.sleepTimeout = -1;
		this.backgroundSprite = this.background.GetComponent<UISprite>();
		base.Invoke("PlaySound", 1f);
		Hashtable args = iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"z",
			0,
			"time",
			1f,
			"delay",
			1f,
			"easetype",
			"easeOutElastic"
		});
		Hashtable args2 = iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"z",
			5,
			"time",
			1f,
			"delay",
			1f,
			"easetype",
			"easeOutElastic"
		});
		Hashtable args3 = iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"z",
			0,
			"time",
			0.25f,
			"delay",
			3f,
			"easetype",
			"easeInBack"
		});
		Hashtable args4 = iTween.Hash(new object[]
		{
			"x",
			-7,
			"y",
			-80,
			"z",
			-1,
			"time",
			1f,
			"delay",
			3f,
			"easetype",
			"easeOutElastic",
			"islocal",
			true
		});
		Hashtable args5 = iTween.Hash(new object[]
		{
			"oncomplete",
			"FetchTime",
			"time",
			0f,
			"delay",
			3f
		});
		// Logo timeline: it grows from zero scale and rotates to 5 degrees on z, both over 1
		// second after a 1-second delay, then shrinks to zero over 0.25 seconds at the 3-second
		// mark.
		iTween.ScaleFrom(this.logo, args);
		LeanTween.rotate(this.logo, new Vector3(0f, 0f, 5f), 1f).setDelay(1f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scale(this.logo, new Vector3(0f, 0f, 0f), 0.25f).setEase(LeanTweenType.easeInBack).setDelay(3f);
		// The label slides in from local (-7, -80, -1) after 3 seconds; args5 has zero duration
		// and only sends the FetchTime message to this object at 3 seconds.
		iTween.MoveFrom(this.loadingLable, args4);
		iTween.MoveFrom(base.gameObject, args5);
		this.StartGameLoading();
	}

	private void Update()
	{
		if (this.doneLoading)
		{
			// Lowers alpha by 0.2 each frame, so a fully opaque background is gone after five
			// frames whatever the frame rate.
			this.backgroundSprite.alpha -= 0.2f;
		}
	}

	private void StartGameLoading()
	{
		base.StartCoroutine(this.startLoading());
		// StartCoroutine runs the coroutine only up to its first one-second wait, so the language
		// is set before any loading step happens.
		Localization.language = "English";
	}

	private void DisplayLoadingScreen()
	{
		this.PlayLoadingSound();
		GameObject x = GameObject.FindGameObjectWithTag("LoadingGameStart");
		if (x != null)
		{
			x.GetComponent<LoadGameScene>().EnableLoading();
		}
	}

	public IEnumerator startLoading()
	{
		yield return new WaitForSeconds(1f);
		// Only the presence of the key matters, not its value.
		if (PlayerPrefs.HasKey("IsTutorialSkip"))
		{
			this.SkipIntro = true;
		}
		// Together with the first wait, this lands at 3 seconds, when the logo starts shrinking.
		yield return new WaitForSeconds(2f);
		if (this.SkipIntro)
		{
			this.DisplayLoadingScreen();
		}
		else
		{
			Application.LoadLevelAdditiveAsync(this.introScreenName);
		}
		yield return new WaitForSeconds(0.01f);
		this.doneLoading = true;
		Hashtable loadingLabelPosition = iTween.Hash(new object[]
		{
			"x",
			-7,
			"y",
			-80,
			"z",
			-1,
			"time",
			1f,
			"easetype",
			"easeOutElastic",
			"islocal",
			true
		});
		// Moves the label to the same local point it slid in from in Start.
		LeanTween.moveLocal(this.loadingLable, new Vector3(-7f, -80f, -1f), 1f).setEase(LeanTweenType.easeOutElastic);
		UnityEngine.Object.Destroy(base.gameObject, 1f);
		yield break;
	}
}
