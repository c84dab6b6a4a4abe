/*
 * Splash screen that sets up the ad SDK and then moves on to scene 1. Awake registers default
 * placements, starts the SDK and, unless ads were removed, builds an interstitial control; it also
 * starts a timer that shows a network popup if nothing answers in time. HandleOnFinish reads
 * rewarded-ad and more-apps JSON, then either loads the start_app ad or starts the game. The ad's
 * load or error event stops the popup timer and loads scene 1 no sooner than 6 seconds after play
 * begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SDK.Api;
using SimpleJSON;
using UnityEngine.Advertisements;

public class splControl : MonoBehaviour
{
	public InterstitialAdControl interAdControl;
	public GameObject popupNetwork;
	public GameObject spl;
	public Button btnStartGame;
	float timeSinceStart;

	void Awake ()
	{	
		try {
			popupNetwork.SetActive (false);
			// Started by name so HandleOnFinish can stop it with the same string.
			StartCoroutine ("RunonNetWorkError1");

			ConstantSdk.sdkControl = new SDKControl ();
			ConstantSdk.sdkControl.setDefaultAdsAllParam ("fb", "YOUR_FB_INTERSTITIAL_PLACEMENT_ID", 1, 1, 0, 0, 0, 0);
			ConstantSdk.sdkControl.setDefaultAds ("game_over", "fb", "YOUR_FB_INTERSTITIAL_PLACEMENT_ID", 1, 1, 30, 0, 0, 0);
			ConstantSdk.sdkControl.setDefaultAds ("banner", "fb", "YOUR_FB_BANNER_PLACEMENT_ID", 1, 1, 0, 0, 0, 0);
			ConstantSdk.sdkControl.setDefaultAds ("default_banner", "admob", "YOUR_ADMOB_BANNER_AD_UNIT_ID", 1, 1, 0, 0, 0, 0);
			ConstantSdk.sdkControl.setDefaultAds ("default", "admob", "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID", 1, 1, 0, 0, 0, 0);
			ConstantSdk.sdkControl.startSDK ();
			ConstantSdk.sdkControl.onFinish += HandleOnFinish;

			// GetInt returns 0 for a missing key, and Start only runs after Awake, so a first
			// launch still builds the ad control.
			if (PlayerPrefs.GetInt("buyRemoveAds") == 0) {
				interAdControl = new InterstitialAdControl ();
				interAdControl.setAdListener ();
				interAdControl.AdLoaded += onAdLoaded;
				interAdControl.AdError += onAdError;
			}
		} catch {
			SceneManager.LoadScene (1);
		}
	}

    void Start()
    {
		if (!PlayerPrefs.HasKey ("buyRemoveAds")) {
			PlayerPrefs.SetInt ("buyRemoveAds", 0);
			PlayerPrefs.Save ();
		}

		timeSinceStart = 0; 

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

	void Update(){
		// Seconds since play began, which the startGame coroutines use to hold the splash for at
		// least 6 seconds.
		timeSinceStart += Time.deltaTime;
	}

	IEnumerator RunonNetWorkError1()
	{
		yield return new WaitForSeconds(6f);
		popupNetwork.SetActive (true);
		spl.SetActive (false);
		btnStartGame.onClick.AddListener(TaskOnClickPopUp);
	}

	IEnumerator RunonNetWorkError2()
	{
		yield return new WaitForSeconds(7f);
		popupNetwork.SetActive (true);
		spl.SetActive (false);
		btnStartGame.onClick.AddListener(TaskOnClickPopUp);
	}

	void TaskOnClickPopUp()
	{
		SceneManager.LoadScene (1);
	}

	IEnumerator startGame()
	{
		// For example, a timeSinceStart of 2.5 waits 3.5 seconds, while 6 or more loads the scene
		// at once.
		if (timeSinceStart >= 6) {
			SceneManager.LoadScene(1);
		} else {
			yield return new WaitForSeconds(6 - timeSinceStart);
			SceneManager.LoadScene(1);
		}
	}

	IEnumerator startGame2()
	{
		if (timeSinceStart >= 6) {
			// Reached only through onAdLoaded, which is only subscribed when interAdControl was
			// built.
			interAdControl.showAds ("start_app");
			SceneManager.LoadScene(1);
		} else {
			yield return new WaitForSeconds(6 - timeSinceStart);
			interAdControl.showAds ("start_app");
			SceneManager.LoadScene(1);
		}
	}

	public void HandleOnFinish(object sender, System.EventArgs args)
	{
		// The SDK has answered, so the 6-second popup timer gives way to a 7-second one covering
		// the wait for the ad.
		StopCoroutine ("RunonNetWorkError1");
		StartCoroutine ("RunonNetWorkError2");

		ConstantSdk.rewardAds = new RewaredAdControl ();
		var rewardedInfo = ConstantSdk.rewardAds.getRewardedAdsInfo ();
		// A null or empty answer leaves the rewarded-ad info unset.
		if (rewardedInfo != null && rewardedInfo != string.Empty) {
			var node = JSON.Parse (rewardedInfo); 
			ConstantSdk.rewardAdsInforObject = new RewardedInfor ();
			ConstantSdk.rewardAdsInforObject.default_type = node ["default_type"].Value;
			ConstantSdk.rewardAdsInforObject.main_type = node ["main_type"].Value;
			ConstantSdk.rewardAdsInforObject.main_id = node ["main_id"].Value;
			ConstantSdk.rewardAdsInforObject.default_id = node ["default_id"].Value;
			Debug.Log (rewardedInfo);
		}

		string moreAppInfo = ConstantSdk.sdkControl.getMoreApp ();
		if (moreAppInfo != null) {
			ConstantSdk.listMoreApp = new List<MoreAppObject> ();
			// Each array entry becomes one MoreAppObject in a fresh list.
			var node = JSON.Parse (moreAppInfo).AsArray;
			foreach (JSONNode item in node.Childs) {
				MoreAppObject objectMoreApp = new MoreAppObject ();
				objectMoreApp.icon = item ["icon"].Value;
				objectMoreApp.name = item ["name"].Value;
				objectMoreApp.id = item ["id"].Value;
				objectMoreApp.package_name = item ["package_name"].Value;
				objectMoreApp.url = item ["url"].Value;
				ConstantSdk.listMoreApp.Add (objectMoreApp);
			}
		}
		if (PlayerPrefs.GetInt ("buyRemoveAds") == 0) {
			interAdControl.loadAds ("start_app");
		} else {
			// With ads removed there is no interstitial to wait for, so the delayed scene load
			// starts directly.
			StopCoroutine ("RunonNetWorkError2");
			StartCoroutine ("startGame");
		}
	}

	public void onAdLoaded(object sender, AdListenerEventAgr arg)
	{
		StopCoroutine ("RunonNetWorkError2");
		StartCoroutine ("startGame2");
	}
	/// <summary>
	/// A failed ad still leads into the game, just without showing anything.
	/// </summary>
	public void onAdError(object sender, AdListenerEventAgr arg)
	{		
		StopCoroutine ("RunonNetWorkError2");
		StartCoroutine ("startGame");

	}
}
