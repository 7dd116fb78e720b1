/*
 * Plays the game's sound effects as one-shots through this object's AudioSource and controls a
 * separate background track. A mute setting is saved in PlayerPrefs under "AudioVolume" (0 muted,
 * 1 on) and applied again on Awake. Each Play method fires a fixed slot of audioClip, so the array
 * order set in the Inspector decides which sound each game event makes.
 */
using UnityEngine;

public class AudioManagerScript : MonoBehaviour {

	public AudioClip[] audioClip;
	public AudioSource backgroundAudio;	
	/// <summary>
	/// When unmuted, the background plays at this level while effects play at full volume.
	/// </summary>
	private float backgroundAudioVolume=0.9f;

	void Awake () {
		ResetAudioVolume ();
	}

	public void MuteAudio () {
		PlayerPrefs.SetInt ("AudioVolume", 0);
		GetComponent<AudioSource> ().volume = 0f;
		backgroundAudio.volume = 0f;
	}

	public void UnMuteAudio () {
		PlayerPrefs.SetInt ("AudioVolume", 1);
		GetComponent<AudioSource> ().volume = 1f;
		backgroundAudio.volume = backgroundAudioVolume;
	}

	/// <summary>
	/// A missing AudioVolume key counts as 1, so a first run starts unmuted.
	/// </summary>
	void ResetAudioVolume () {
		// Set the audio level
		if (PlayerPrefs.GetInt ("AudioVolume", 1) == 0) {
			GetComponent<AudioSource> ().volume = 0f;
			backgroundAudio.volume = 0f;
		} else {
			GetComponent<AudioSource> ().volume = 1f;
			backgroundAudio.volume = backgroundAudioVolume;
		}		
	}

	public void PlayBallBounce () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [0]);
	}

	public void PlayBallRelease () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [1]);
	}

	public void PlayWaterEffect () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [2]);
	}

	public void PlayGameOver () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [3]);
	}

	public void PlayHighScoreNotification () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [4]);
	}

	public void PlayPlatformCrackEffect () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [5]);
	}

    public void PlayPlatformBreak ()
    {
        GetComponent<AudioSource> ().PlayOneShot (audioClip [6]);
    }

	public void PlayTokenCollection () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [7]);
	}

	public void PlayButtonClick () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [8]);
	}

	public void PlayPlayerUnlockClip () {
		GetComponent<AudioSource> ().PlayOneShot (audioClip [9]);
	}

    public void PlayScrollEffect ()
    {
        // This is the highest slot, so audioClip needs at least 11 entries for every method to
        // work.
        GetComponent<AudioSource> ().PlayOneShot (audioClip [10]);
    }
}
