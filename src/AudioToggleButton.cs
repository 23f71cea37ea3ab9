/*
 * Keeps a button label in step with the shared AudioBox playback settings. Start shows the current
 * state, and each click flips that setting and rewrites the label. isMusicButton picks whether
 * this instance drives background music or sound effects.
 */
using UnityEngine;

[AddComponentMenu("Custom Components/AudioToggleButton")]
public class AudioToggleButton : MonoBehaviour {

	public UILabel label;

	public bool isMusicButton;
	// Use this for initialization
	void Start () 
	{
		// The label is always looked up as the child named "Field", so any label assigned in the
		// inspector is replaced here.
		label=BabySitter.FindChild(gameObject,"Field").GetComponent<UILabel>();

		if(isMusicButton)
		{
			if(AudioBox.audioBoxInstance.playbackSettings.backgroundMusicEnabled)
			{
				label.text="Music On";
			}
			else
			{
				label.text="Music Off";
			}
		}
		else
		{
			if(AudioBox.audioBoxInstance.playbackSettings.soundEffectEnabled)
			{
				label.text="Sound On";
			}
			else
			{
				label.text="Sound Off";
			}
		}
	}


	public void OnClick()
	{
		if(isMusicButton)
		{
			AudioBox.ToggleBackgroundMusic();
		}
		else
		{
			AudioBox.ToggleSoundeffects();
		}
		
		// The settings are read after the toggle, so the label shows the new state rather than the
		// old one.
		if(isMusicButton)
		{
			if(AudioBox.audioBoxInstance.playbackSettings.backgroundMusicEnabled)
			{
				label.text="Music On";
			}
			else
			{
				label.text="Music Off";
			}
		}
		else
		{
			if(AudioBox.audioBoxInstance.playbackSettings.soundEffectEnabled)
			{
				label.text="Sound On";
			}
			else
			{
				label.text="Sound Off";
			}
		}
		
	}
}
