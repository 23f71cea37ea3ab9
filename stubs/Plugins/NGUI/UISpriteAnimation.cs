// Stand-in for NGUI's UISpriteAnimation: steps its UISprite through the atlas's sprite names that
// start with the prefix (sorted), framesPerSecond on the game clock.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	protected List<string> mSpriteNames = new List<string>();
	protected int mIndex;
	protected float mDelta;
	protected bool mActive = true;
	protected UISprite mSprite;

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		// Time.deltaTime slows and stops with Time.timeScale, unlike NGUI, which uses
		// RealTime.deltaTime, so a paused game freezes these animations.
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		if (mDelta < rate) return;
		mDelta -= rate;
		if (++mIndex >= mSpriteNames.Count)
		{
			mIndex = 0;
			mActive = mLoop;
		}
		if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
	}

	public virtual void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (string name in mSprite.atlas.spriteNames)
			if (string.IsNullOrEmpty(mPrefix) || name.StartsWith(mPrefix)) mSpriteNames.Add(name);
		mSpriteNames.Sort(string.CompareOrdinal);
	}

	public virtual void Reset()
	{
		mActive = true;
		mIndex = 0;
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[mIndex];
	}
}
