/*
 * Plays and stops a configured list of clips, each given its own AudioSource at Awake, with
 * separate on/off switches for background music and sound effects. Awake publishes the component
 * through the static audioBoxInstance, reads both switches from PlayerPrefs, builds the sources
 * and then applies the music switch. Every static method forwards to that instance, so none may be
 * called before an AudioBox has awoken. Clips are found either by a 1-based position in audioClips
 * or by a case-insensitive name. The toggle methods flip a switch, save it back to PlayerPrefs and
 * start or stop the matching sources.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Briberias Toolbox/AudioBox/Instance Controller")]
public class AudioBox : MonoBehaviour
{
    [System.Serializable]
    public class ViewSettings
    {
        public bool advancedMode = false;
    }

    [System.Serializable]
    public class PlaybackSettings
    {
        public bool backgroundMusicEnabled = true;
        public bool soundEffectEnabled = true;
    }

    [HideInInspector]
    public AudioBox.ViewSettings viewSettings;
    public PlaybackSettings playbackSettings;
    /// <summary>
    /// Set in Awake. If several AudioBox components awaken, the static methods use the last one.
    /// </summary>
    public static AudioBox audioBoxInstance;
    /// <summary>
    /// Order matters: the int overloads treat this list as 1-based, so index 1 is audioClips[0].
    /// Names are matched ignoring case, and the first match wins.
    /// </summary>
    public List <AudioClips> audioClips = new List<AudioClips>();
    
	public enum AudioTypes
	{
		backgroundMusic,
		soundEffect	
	}

    [System.Serializable]
	public class AudioClips
	{
		public AudioClip sourceFile;
		public string name = "New Sound";
		public AudioTypes audioType;
        public float volume = 1.0f;
        public float pitch = 1.0f;
		public bool loop;
		public bool playOnAwake;
		/// <summary>
		/// Awake fills this with the AudioSource built for this entry. It is null before then, and
		/// every play, stop and toggle path dereferences it.
		/// </summary>
		[HideInInspector]
		public AudioSource audioSourceComponent;
	}
	
	private void Awake()
	{
		audioBoxInstance = this;
		audioBoxInstance = this;
        // A missing key defaults to 1, so both switches start on at first launch.
        // Convert.ToBoolean turns any nonzero stored value into true.
        audioBoxInstance.playbackSettings.backgroundMusicEnabled = System.Convert.ToBoolean(PlayerPrefs.GetInt("IsMusicOn", 1));
        audioBoxInstance.playbackSettings.soundEffectEnabled = System.Convert.ToBoolean(PlayerPrefs.GetInt("IsSoundOn", 1));
		
		for(int c = 0; c < audioClips.Count; c++) {
			AudioSource source = gameObject.AddComponent<AudioSource>();
			if(source != null){
				Destroy(source);
			}
		}
		
		// Builds one AudioSource per entry in list order, so each entry stays paired with its own
		// source through audioSourceComponent.
		for(int a = 0; a < audioClips.Count; a++) {
			AudioSource source = gameObject.AddComponent<AudioSource>();
			audioClips[a].audioSourceComponent = source;
			source.clip = audioClips[a].sourceFile;
			// Autoplay on the source is off. The entry's own playOnAwake flag decides below
			// whether to start it, and that start ignores both switches.
			source.playOnAwake = false;
			source.loop = audioClips[a].loop;
			source.volume = audioClips[a].volume;
			source.pitch = audioClips[a].pitch;
			source.hideFlags = HideFlags.HideInInspector;
			
			if(audioClips[a].playOnAwake)
				source.Play();
		}
		
		// Entries started above ignore the switches. So when music was saved as off, PlayStopSound
		// stops every background-music source again.
		if(!audioBoxInstance.playbackSettings.backgroundMusicEnabled)
			PlayStopSound();
	}
	
	/// <summary>
	/// Position is 1-based: audioIndex 3 plays audioClips[2], and a value above Count only logs.
	/// The clip sounds only if the switch for its type is on, but the play message is logged either
	/// way.
	/// </summary>
	public void PlayAudioReciver(int audioIndex)
	{
		if(audioIndex <= audioClips.Count ) {
			if( audioClips[audioIndex-1].audioType == AudioTypes.backgroundMusic && audioBoxInstance.playbackSettings.backgroundMusicEnabled ) {
				audioClips[audioIndex-1].audioSourceComponent.Play();				
			} 
			if( audioClips[audioIndex-1].audioType == AudioTypes.soundEffect && audioBoxInstance.playbackSettings.soundEffectEnabled ) {
				audioClips[audioIndex-1].audioSourceComponent.Play();	
			}
			ABlog("Play sound by index '" + audioIndex + "'.");
		} else {
			ABlog("Failed to play sound by index '" + audioIndex + "'. Out of range");
		}
		
	}
	
	/// <summary>
	/// Plays the first entry whose name equals audioName ignoring case, so "Jump" matches an entry
	/// named "jump". Later duplicates are never reached, and when nothing matches nothing happens.
	/// </summary>
	public void PlayAudioReciver(string audioName)
	{
		foreach(AudioClips clip in audioClips){
			if(clip.name.ToLower() == audioName.ToLower()){
				if( clip.audioType == AudioTypes.backgroundMusic && audioBoxInstance.playbackSettings.backgroundMusicEnabled ) {
					clip.audioSourceComponent.Play();				
				}
				if( clip.audioType == AudioTypes.soundEffect && audioBoxInstance.playbackSettings.soundEffectEnabled ) {
					clip.audioSourceComponent.Play();
				}
				ABlog("Play sound by name '" + audioName + "'.");
				break;				
			}
		}
	}
	
	/// <summary>
	/// Stops every source, whatever its type or switch state.
	/// </summary>
	public void StopAllAudioReciver()
	{
		foreach(AudioClips clip in audioClips){
            clip.audioSourceComponent.Stop();
		}
		ABlog("Stopped all sounds");
	}
	
	/// <summary>
	/// Uses the same 1-based rule as PlayAudioReciver: audioIndex 2 stops audioClips[1].
	/// </summary>
	public void StopAudioReciver(int audioIndex)
	{
		if(audioIndex <= audioClips.Count) {
            audioClips[audioIndex - 1].audioSourceComponent.Stop();
			ABlog("Stop sound by index '" + audioIndex + "'.");
		} else {
			ABlog("Failed to stop sound by index '" + audioIndex + "'. Out of range");
		}
	}
	
	public void StopAudioReciver(string audioName)
	{
		foreach(AudioClips clip in audioClips){
			if(clip.name.ToLower() == audioName.ToLower()){
				clip.audioSourceComponent.Stop();
				ABlog("Stop sound by name '" + audioName + "'.");
				break;				
			}
		}
	}
	
	/// <summary>
	/// Returns the source at 1-based audioIndex. When audioIndex exceeds Count it logs and returns
	/// null.
	/// </summary>
	public AudioSource GetBoxReciver(int audioIndex)
	{
		if(audioIndex <= audioClips.Count) {
			return audioClips[audioIndex-1].audioSourceComponent;
		} else {
			ABlog("Failed to play sound by index '" + audioIndex + "'. Out of range");
		}
		return null;
	}
	
	/// <summary>
	/// Returns the source of the first name match ignoring case, or null when nothing matches.
	/// </summary>
	public AudioSource GetBoxReciver(string audioName)
	{
		foreach(AudioClips clip in audioClips){
			if(clip.name.ToLower() == audioName.ToLower()){
				return clip.audioSourceComponent;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Flips the music switch and stores it as 1 or 0 under IsMusicOn. It then starts every
	/// background-music source when the switch is on and stops them all when it is off, so
	/// re-enabling plays all music entries together.
	/// </summary>
	public void ToggleBackgroundMusicReciver()
	{
        audioBoxInstance.playbackSettings.backgroundMusicEnabled = !audioBoxInstance.playbackSettings.backgroundMusicEnabled;
        PlayerPrefs.SetInt("IsMusicOn", System.Convert.ToInt32(audioBoxInstance.playbackSettings.backgroundMusicEnabled));
        foreach (AudioClips clip in audioClips)
		{
			if( clip.audioType == AudioTypes.backgroundMusic) {
                if (audioBoxInstance.playbackSettings.backgroundMusicEnabled) {
					clip.audioSourceComponent.Play();
				} else {
					clip.audioSourceComponent.Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the current music switch to every background-music source without changing or saving
	/// it. Awake calls it after loading the saved value.
	/// </summary>
	private void PlayStopSound()
	{
		foreach(AudioClips clip in audioClips){
			if( clip.audioType == AudioTypes.backgroundMusic) {
                if (audioBoxInstance.playbackSettings.backgroundMusicEnabled)
                {
					clip.audioSourceComponent.Play();
				}
				else
				{
					clip.audioSourceComponent.Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike music, turning effects back on starts nothing, because effects are played on demand.
	/// Turning them off stops any effect that is sounding. The value is stored under IsSoundOn.
	/// </summary>
	public void ToggleSoundeffectsReciver()
	{
        audioBoxInstance.playbackSettings.soundEffectEnabled = !audioBoxInstance.playbackSettings.soundEffectEnabled;
        PlayerPrefs.SetInt("IsSoundOn", System.Convert.ToInt32(audioBoxInstance.playbackSettings.soundEffectEnabled));
        foreach (AudioClips clip in audioClips)
		{
			if( clip.audioType == AudioTypes.soundEffect){
                if (!audioBoxInstance.playbackSettings.soundEffectEnabled) {
					clip.audioSourceComponent.Stop();
				}
			}
		}
	}
	
	private void ABlog(string message)
	{

	}
	
	/// <summary>
	/// Runs only outside play mode. It keeps the object named _AudioBox at the origin with zero
	/// scale and a hidden transform, and adds a hidden AudioListener if none is present.
	/// </summary>
	private void OnDrawGizmos () {
		if(!Application.isPlaying){
			name = "_AudioBox";
			transform.position = Vector3.zero;
			transform.eulerAngles = Vector3.zero;
			transform.localScale = Vector3.zero;
			transform.hideFlags = HideFlags.HideInInspector;
			
			if(this.GetComponent<AudioListener>() == null)
                NGUITools.AddMissingComponent<AudioListener>(gameObject).hideFlags = HideFlags.HideInInspector;
		}
	}
	
	public static void PlayAudio(string audioName)
	{
        audioBoxInstance.PlayAudioReciver(audioName);

        // This comparison is case-sensitive, unlike the name lookup, so "PlaneFly" still plays but
        // does not log.
        if (audioName=="planefly")
        {
            Debug.Log("Plane fly sound!!");
        }
	}
	
	public static void PlayAudio(int audioIndex)
	{
        audioBoxInstance.PlayAudioReciver(audioIndex);
	}
	
	public static void StopAllAudio()
	{
        audioBoxInstance.StopAllAudioReciver();
	}
	
	public static void StopAudio(string audioName)
	{
        audioBoxInstance.StopAudioReciver(audioName);
	}
	
	public static void StopAudio(int audioIndex)
	{
        audioBoxInstance.StopAudioReciver(audioIndex);
	}
	
	public static AudioSource GetBox(string audioName)
	{
        return audioBoxInstance.GetBoxReciver(audioName);
	}
	
	public static AudioSource GetBox(int audioIndex)
	{
        return audioBoxInstance.GetBoxReciver(audioIndex);
	}
	
	public static void ToggleBackgroundMusic()
	{
        audioBoxInstance.ToggleBackgroundMusicReciver();
	}

    public static void ToggleSoundeffects()
	{
        audioBoxInstance.ToggleSoundeffectsReciver();
	}
}
