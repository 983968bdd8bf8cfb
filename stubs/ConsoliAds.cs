// Stand-in for the ConsoliAds mediation SDK: no ad network here. Each ad shown prints a line; a
// rewarded placement can be loaded once initialised, and showing it raises its completion event.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	public enum eInterstitialType { MainMenu, Gameplay, SelectionScene }

	public class AdmobIDs
	{
		public string AdmobBannerAdUnitID;
	}

	public class AdIDList
	{
		public AdmobIDs Admob = new AdmobIDs ();
	}

	public static ConsoliAds Instance;
	public static event Action onConsoliAdsInitializationSuccess;
	public static event Action onRewardedVideoAdCompletedEvent;

	public AdIDList adIDList = new AdIDList ();
	private bool initialized;
	private readonly HashSet<int> loadedRewarded = new HashSet<int> ();

	void Awake ()
	{
		Instance = this;
	}

	public void initialize (bool userConsent)
	{
		Debug.Log ("ConsoliAds initialize, personalised ads: " + userConsent);
		// Raised on a later frame, as the SDK answers after its network set-up.
		Invoke ("RaiseInitializationSuccess", Time.deltaTime);
	}

	void RaiseInitializationSuccess ()
	{
		initialized = true;
		Debug.Log ("ConsoliAds initialised");
		onConsoliAdsInitializationSuccess?.Invoke ();
	}

	public void LoadRewarded (int placement)
	{
		if (initialized)
			loadedRewarded.Add (placement);
		Debug.Log ("ConsoliAds load rewarded " + placement + (initialized ? "" : ": not initialised"));
	}

	public bool IsRewardedVideoAvailable (int placement) { return loadedRewarded.Contains (placement); }

	public void ShowRewardedVideo (int placement)
	{
		if (!loadedRewarded.Remove (placement))
			return;
		Debug.Log ("ConsoliAds rewarded video " + placement + " shown");
		onRewardedVideoAdCompletedEvent?.Invoke ();
	}

	public void ShowInterstitial (int placement) { Debug.Log ("ConsoliAds interstitial " + placement); }

	public void ShowInterstitial (eInterstitialType type) { Debug.Log ("ConsoliAds interstitial " + type); }

	public void HideBanner () { Debug.Log ("ConsoliAds banner hidden"); }
}
