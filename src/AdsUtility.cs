/*
 * Wraps ad display behind a persisted "RemoveAds" flag: interstitials, rewarded videos and one
 * ConsoliAds banner go through the ConsoliAds singleton, while a smart banner and a sized "big"
 * banner are built directly as AdMob BannerViews. Each show method checks areAdsRemoved first.
 * Both banner paths build requests with buildAdRequest, which reads the "ConsentValue" preference.
 * Rewarded completion is routed through the static internalRewardedComplete handler to whichever
 * listener the last showRewardedVideo call stored.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsUtility
{
	public enum eRewardedVideoRewardType
	{
		Free_Coins =0,
		Revive_Video =1,
		Double_Coins =2 ,
		Give_grenade =3
	}
	public static eRewardedVideoRewardType rewardType;
	private static string fullClassName = "com.gss.consoligssutils.Utills";

	// Extention For Unity Activity default
	private static string mainActivityClassName = "com.unity3d.player.UnityPlayerNativeActivity";
	public static bool isNxtLvlClick = false;

	public static void showExitAd()
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass (fullClassName);
		if (pluginClass != null) {
			pluginClass.CallStatic ("showExitDialog");
		}
		showAd (0);
	}

	public static void removeAds()
	{
		// The flag is written before hiding, so ads stay off on later launches even if hiding the
		// banner throws.
		PlayerPrefs.SetInt ("RemoveAds", 1);

		try
		{
			ConsoliAds.Instance.HideBanner ();
		}
		catch(Exception e)
		{
			
		}
	}

	public static bool areAdsRemoved()
	{
		
		// Only the value 1 counts as removed; any other stored value leaves ads on.
		int prefVal = PlayerPrefs.GetInt ("RemoveAds",0);
		if (prefVal == 1) {
			log ("Ads are Hidden");
			return true;
		} else {
			log ("Ads are NOT Hidden");
			return false;
		}
	}
	private static int CPCheck = 0;
	public static void showAd(int index = 0)
	{
		// The counter rises even when ads are removed, but it is reset only after a shown ad.
		CPCheck++;
		if (!areAdsRemoved ()) {

			// Every third call with ads enabled uses interstitial index 0 regardless of the
			// requested index, then restarts the count.
			if (CPCheck == 3) {
				ConsoliAds.Instance.ShowInterstitial (0);
				log ("Showing CP");
				CPCheck = 0;
			} else {
				ConsoliAds.Instance.ShowInterstitial (index);
				log ("Showing Normal Ad from Mediation.");
			}
		} else {
			log ("Ads Are Removed. No Ads will be Shown.");

		}
	}
	public static void showBigBanner(BigBannerPosition bigBannerPosition = BigBannerPosition.Left)
	{
		if (!areAdsRemoved ()) {

			int posX=0, posY=0;
			// Dividing by dpi/160 turns pixels into density-independent units; at 1920x1080 and
			// 480 dpi the factor is 3, giving 640 by 360.
			int screenHeight = (int)(Screen.height / (Screen.dpi / 160));
			int screenWidth = (int)(Screen.width / (Screen.dpi / 160));

			// With 640 by 360, the ad is 213 wide and 163 high, and Left places it at 32, 114
			// while Right places it at 395, 114.
			int adHeight = (int)(screenHeight / 2.2f);
			int adWidth = screenWidth / 3;

			if (bigBannerPosition == BigBannerPosition.Left) {
				posX = screenWidth / 20;
				posY = screenHeight/2 - adHeight/2+15;
			} else if (bigBannerPosition == BigBannerPosition.Right) {
				posX = screenWidth-adWidth - (screenWidth / 20);
				posY = screenHeight/2 - adHeight/2+15;
			}
			ShowLargeBanner (adWidth, adHeight, posX, posY);
			log ("Call Sent to Show BigBanner with :" + screenWidth + " Height Is: " + screenHeight + "  " + adWidth + "X" + adHeight + ":::" + posX + "::" + posY);
		} else {
			log ("Ads Are Removed. Banner Ad will be Shown.");
		}
	}

	private static BannerView BigbannerView;
	private static void ShowLargeBanner(int width, int height,int posX,int posY)
	{
		// Unhooking the handler and destroying the old view keeps a single big banner alive and
		// stops stale failure callbacks.
		if (BigbannerView != null) {
			BigbannerView.OnAdFailedToLoad -= HandleOnBigBannerAdFailedToLoad;
			BigbannerView.Destroy ();
		}
		AdSize size = new AdSize (width, height);
		BigbannerView = new BannerView (ConsoliAds.Instance.adIDList.Admob.AdmobBannerAdUnitID, size, posX,posY);
		BigbannerView.OnAdFailedToLoad += HandleOnBigBannerAdFailedToLoad;
		bigBannerView_request = buildAdRequest ();

		BigbannerView.LoadAd (bigBannerView_request);
	}

	private static AdRequest buildAdRequest()
	{
		// Stored value 1 is the declined state set by the consent screen, so the request asks
		// AdMob for non-personalized ads via "npa".
		if (PlayerPrefs.GetInt ("ConsentValue", 0) == 1) {
			return new AdRequest.Builder ().AddExtra ("npa", "1").Build ();
		} else {
			return new AdRequest.Builder ().Build ();
		}
	}


	private static AdRequest bigBannerView_request;
	public static void HandleOnBigBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log ("HandleBannerFailedToReceiveAd event received with message: "
			+ args.Message);
	}
	private static BannerView smartBanner;
	private static AdRequest smartBannerRequest;
	public static void showBanner()
	{
		if (!areAdsRemoved ()) {
			// As for the big banner, the previous view is destroyed before it is replaced.
			if (smartBanner != null) {
				smartBanner.Destroy ();
			}
			smartBanner = new BannerView (ConsoliAds.Instance.adIDList.Admob.AdmobBannerAdUnitID, AdSize.SmartBanner, AdPosition.Top);
			AdRequest request = buildAdRequest ();
			smartBanner.LoadAd (request);
			log ("Call sent for Banner...");
		} else {
			log ("Ads Are Removed. Banner Ad will be Shown.");
		}
	}
	public static void hideBanner()
	{
		Debug.Log ("Hiding Banner in Utils.");
		if (smartBanner != null) {
			smartBanner.Hide ();
			smartBanner.Destroy ();
			smartBanner = null;
		}
	}

	public static void hideBigBanner()
	{
		if (BigbannerView != null) {
			BigbannerView.OnAdFailedToLoad -= HandleOnBigBannerAdFailedToLoad;
			BigbannerView.Hide ();
			BigbannerView.Destroy ();
			BigbannerView = null;
		}
	}

	public static void showRewardedVideo(MonoBehaviour callingScript)
	{
		log ("Rewarded Button Clicked... showRewardedVideo");
		if (ConsoliAds.Instance.IsRewardedVideoAvailable (4)) {
			if (callingScript != null) {
				// A script that does not implement RewardedVideoListenrer becomes null here, and a
				// null argument keeps the previously stored listener.
				RewardedcallbackObj = callingScript as RewardedVideoListenrer;
			}
			// Removing before adding keeps exactly one subscription, so repeated clicks do not
			// reward twice.
			ConsoliAds.onRewardedVideoAdCompletedEvent -= internalRewardedComplete;
			ConsoliAds.onRewardedVideoAdCompletedEvent += internalRewardedComplete;
			ConsoliAds.Instance.ShowRewardedVideo (4);
		} else {
			// When no video is ready, a load is started for next time and the player only sees a
			// toast.
			ConsoliAds.Instance.LoadRewarded (4);

			log ("Rewarded Button Clicked... NotRewardedVideoAvailable 4");
			AndroidJavaClass pluginClass = new AndroidJavaClass (fullClassName);
			if (pluginClass != null) {
				pluginClass.CallStatic ("showToast", "No Video is Availble, Please Try Later.");
			}
		}
	}
	private static RewardedVideoListenrer RewardedcallbackObj;

	public static void openRateApp()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}

	public static void sendFeedbackEmail(string supportEmail)
	{
		string subject = "Please Type Your Feedback Below";
		string body = MyEscapeURL ("Issues With: " + Application.productName + " Platform: " + Application.platform);
		subject = MyEscapeURL (subject);  
		Application.OpenURL ("mailto:" + supportEmail +"?subject=" + body+"&body=" + subject);    
	}

	public static string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	public static bool isDealayCompleteForAds()
	{
		return true;
	}

	public static void setTime1ForAds()
	{
		Time1ForAds = DateTime.UtcNow;
	}

	private static DateTime Time1ForAds;
	#region callbacks
	public static void internalRewardedComplete()
	{
		log ("Rewarded Video Complete User Shall be rewarded");

		if (RewardedcallbackObj != null) {
			// Placement 4 is reloaded only after a successful reward, so the next click can find a
			// video ready.
			RewardedcallbackObj.RewardedVideoComplete ();
			ConsoliAds.Instance.LoadRewarded (4);
		} else {
			log ("Call Back Object is Null, Cant Reward Users. Needs a Fix in Code.");
		}
	}
	#endregion

	#region LOGGING
	public static void log(string msg)
	{
		Debug.Log ("UnityUtilities : " + msg);
	}
	#endregion
}
