/*
 * Starts the Heyzap SDK once per app run with the configured id, routes Heyzap's string ad-state
 * callbacks for rewarded video and interstitial ads to handler methods, and exposes methods that
 * show Heyzap or Chartboost ads. Video fetches are throttled by a flag that a coroutine clears
 * after a set delay, so further fetch requests inside that window are ignored. While a video ad is
 * on screen, both audio manager volumes are saved and muted, then restored on hide. A completed
 * rewarded video grants the game manager's reward.
 */
using System.Collections;
using UnityEngine;
using ChartboostSDK;

public class AdsManagerScript : MonoBehaviour {

	/// <summary>
	/// Set by each accepted fetch; while true, CacheVideoAds returns at once. Cleared by ResetTime
	/// or by ShowVideoAds.
	/// </summary>
	private bool cachingVideoAds;
	
	/// <summary>
	/// Length of the fetch throttle window.
	/// </summary>
	public float resetVideoCachingAfterInSeconds;

	public bool switchOffAds;

	public string heyzapId;

	private static bool isInitialized;

	HZIncentivizedAd.AdDisplayListener videoAdListener;
	HZInterstitialAd.AdDisplayListener interstitialAdListener;

	/// <summary>
	/// Static, so later instances or scene reloads skip the SDK start and the first fetch.
	/// </summary>
	private static bool isAdsManagerStarted;

	private GameControllerScript gameControllerScript;

	private float lastAudioVolume;

	private float lastBackgroundVolume;

	void Start () {
	
		if (heyzapId == string.Empty) {
			Debug.Log ("Heyzap ID is NULL");	
		}
		else if (isAdsManagerStarted == false) {
			HeyzapAds.start(heyzapId, HeyzapAds.FLAG_NO_OPTIONS);

			CacheVideoAds();
			
			isAdsManagerStarted = true;
		}

		if (switchOffAds) {

			Debug.Log ("Ads are off");
		}

		// Each check is independent; a state matching none of them is ignored.
		videoAdListener = (string adState, string adTag) =>
		{	
			if (adState.Equals("show")) {
				OnVideoAdShown();
			}
			
			if (adState.Equals("hide")) {
				OnVideoAdHidden();
			}
			
			if (adState.Equals("click")) {
				OnVideoAdClicked();
			}
			
			if (adState.Equals("failed")) {
				OnVideoAdFailedToShow();
			}
			
			if (adState.Equals("available")) {
				OnVideoAdFetched();
				
			}
			
			if (adState.Equals("fetched_failed")) {
				OnVideoAdFetchFailed();
			}

			if (adState.Equals("incentivized_result_complete")){
				OnWatchedVideoAd(true);
			}

			if (adState.Equals("incentivized_result_incomplete")){
				OnWatchedVideoAd(false);
			}
		};

		interstitialAdListener = (string adState, string adTag) =>
		{

			if (adState.Equals("show")) {
				OnInterstitalAdShown();
			}
			
			if (adState.Equals("hide")) {
				OnInterstitalAdHidden();
			}
			
			if (adState.Equals("click")) {
				OnInterstitalAdClicked();
			}
			
			if (adState.Equals("failed")) {
				OnInterstitalAdFailedToShow();
			}
			
			if (adState.Equals("available")) {
				OnInterstitalAdFetched();
			}
			
			if (adState.Equals("fetched_failed")) {
				OnInterstitalAdFetchFailed();
			}
		};

		// Listeners are registered on every Start, even when an earlier instance started the SDK.
		HZInterstitialAd.setDisplayListener (interstitialAdListener);

		
		HZIncentivizedAd.setDisplayListener(videoAdListener);

		// Needs an object tagged GameController that has a GameControllerScript; the audio and
		// reward handlers use this reference.
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}

	/// <summary>
	/// Fetches the "default" rewarded video unless a fetch is still inside its window.
	/// </summary>
	public void CacheVideoAds() {
		
		if (cachingVideoAds) {
			
			return;
		}
		
		HZIncentivizedAd.fetch("default");
		
		cachingVideoAds = true;
		
		ResetCaching();
	}

	private void ResetCaching() {
		
		// Stopping first keeps a single timer, so the window counts from the latest fetch: with 30
		// seconds, a fetch at t=0 blocks fetches until t=30.
		StopCoroutine("ResetTime");
		StartCoroutine("ResetTime");
	}
	
	IEnumerator ResetTime() {
		
		yield return new WaitForSeconds(resetVideoCachingAfterInSeconds);
		
		cachingVideoAds = false;
	}

	#region VideoAds

	void OnVideoAdShown() {


		// Saved before muting so OnVideoAdHidden can put the same values back.
		lastAudioVolume = gameControllerScript.audioManagerScript.GetComponent<AudioSource> ().volume;
		lastBackgroundVolume = gameControllerScript.audioManagerScript.backgroundAudio.volume;

		gameControllerScript.audioManagerScript.GetComponent<AudioSource> ().volume = 0;
		gameControllerScript.audioManagerScript.backgroundAudio.volume = 0;

		// Prefetches the next video during playback; ShowVideoAds cleared the flag, so this
		// usually goes through.
		CacheVideoAds ();

		Debug.Log ("OnVideoAdShown");
	}



	void OnVideoAdHidden() {
		
		gameControllerScript.audioManagerScript.GetComponent<AudioSource> ().volume = lastAudioVolume;
		gameControllerScript.audioManagerScript.backgroundAudio.volume = lastBackgroundVolume;

		Debug.Log ("OnVideoAdHidden");
	}

	/// <summary>
	/// True only for the complete result; an incomplete view grants nothing.
	/// </summary>
	void OnWatchedVideoAd(bool watchedEntireVideo) {

		if (watchedEntireVideo) {

			gameControllerScript.gameManager.RewardAfterWatchedVideo();
		}
		
	}
	
	void OnVideoAdClicked() {
		
		Debug.Log("OnVideoAdClicked");
	}
	
	void OnVideoAdFailedToShow() {
		
		Debug.Log("OnVideoAdFailedToShowed");
	}
	
	void OnVideoAdFetched() {
		
		Debug.Log("OnVideoAdFetched");
	}
	
	void OnVideoAdFetchFailed() {
		
		Debug.Log("OnVideoAdFetchFailed");
	}

	#endregion

	#region InterstitalAd

	void OnInterstitalAdShown() {
		
		Debug.Log("OnInterstitalAdShown");
	}
	
	void OnInterstitalAdHidden() {
		
		Debug.Log("OnInterstitalAdHidden");
	}
	
	void OnInterstitalAdClicked() {
		
		Debug.Log("OnInterstitalAdClicked");
	}
	
	void OnInterstitalAdFailedToShow() {
		
		Debug.Log("OnInterstitalAdFailedToShowed");
	}
	
	void OnInterstitalAdFetched() {
		
		Debug.Log("OnInterstitalAdFetched");
	}
	
	void OnInterstitalAdFetchFailed() {
		
		Debug.Log("OnInterstitalAdFetchFailed");
	}
	#endregion

	public void ShowStaticAds() {
		
		HZInterstitialAd.show("default");
	}

	public void ShowVideoAds() {
		
		if (HZIncentivizedAd.isAvailable ("default")) {
			
			// Clears the throttle so the fetch in OnVideoAdShown is not blocked.
			cachingVideoAds = false;
			
			HZIncentivizedAd.show("default");
		}
		else {
			
			// No video is shown on this call; it only requests one.
			CacheVideoAds();
		}
	}

	public void ShowCharboostAdsOnGameOver() {
		
		Chartboost.showInterstitial (CBLocation.GameOver);
	}

	public void ShowCharboostAdsOnGameScreen() {
		
		Chartboost.showInterstitial (CBLocation.GameScreen);
	}

	void OnLevelWasLoaded(int level) {

		// Refreshes the controller reference only for scene index 0; other scenes keep the old
		// one.
		if (level == 0) {

			gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();

		}

	}
}
