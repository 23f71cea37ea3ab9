using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI's UISpriteAnimation that also tells its object when a run that does not loop has ended:
/// the method named by OnFinishAnimation is sent as a message. The frame list and prefix are
/// public so callers can reorder frames.
/// </summary>
public class UISpriteAnimationWithFinish : UISpriteAnimation
{
	public string OnFinishAnimation;

	public new List<string> mSpriteNames
	{
		get { return base.mSpriteNames; }
		set { base.mSpriteNames = value; }
	}

	public new string mPrefix
	{
		get { return base.mPrefix; }
		set { base.mPrefix = value; }
	}

	protected override void Update()
	{
		bool wasPlaying = mActive;
		base.Update();
		if (wasPlaying && !mActive && !string.IsNullOrEmpty(OnFinishAnimation))
		{
			SendMessage(OnFinishAnimation, SendMessageOptions.DontRequireReceiver);
		}
	}
}
