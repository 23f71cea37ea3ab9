/*
 * Cycles a UISprite through numbered frames at a fixed interval. If fadeInOut is set, it also
 * fades the sprite out and in over and over using FadeAnimation. NextFrame builds each sprite name
 * from prefix, frame number and suffix, and DoFadeout and DoFadein schedule each other.
 */
using UnityEngine;

[AddComponentMenu ("Sample Author/SpriteAnimation")]
public class SpriteAnimation : MonoBehaviour {
	public int totalFrames;
	public float secondsPerFrame;
	public string spritenamePrefix;
	public string spritenameSuffix;
	/// <summary>
	/// Frames are 1-based; the first NextFrame call at time 0 moves to 2, so with totalFrames 3 the
	/// names run 2, 3, 1, 2.
	/// </summary>
	int currentFrame = 1;
	UISprite sprite;
	public Fade fade;

	[System.Serializable]
	public class Fade{
		public bool fadeInOut;
		public float fadeoutAfterSeconds;
		public float fadeduration;
		public float fadeinAfterSeconds;
	}

	void Start ()
	{
		sprite = GetComponent<UISprite>();
		InvokeRepeating ("NextFrame", 0.00f, secondsPerFrame);
		if(fade.fadeInOut) InvokeRepeating("DoFadeout",fade.fadeoutAfterSeconds+fade.fadeduration,0);
	}

	void NextFrame ()
	{
		currentFrame ++;
		if (currentFrame > totalFrames)
			currentFrame = 1;
		sprite.spriteName = spritenamePrefix+currentFrame+spritenameSuffix;
	}

	public void DoFadeout(){
		FadeAnimation.FadeOut(gameObject,fade.fadeduration,0);
		// The next fade-in starts fadeinAfterSeconds after this fade-out ends.
		InvokeRepeating("DoFadein",fade.fadeduration+fade.fadeinAfterSeconds,0);
	}

	public void DoFadein(){
		FadeAnimation.FadeIn(gameObject,fade.fadeduration,0);
		InvokeRepeating("DoFadeout",fade.fadeoutAfterSeconds+fade.fadeduration,0);
	}
}
