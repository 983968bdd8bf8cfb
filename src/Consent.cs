using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum AdNetworkNameIcon
{
	NONE = -1,
	CONSOLIADSICON = 59
}


/// <summary>
/// Consent screen. The stored "ConsentValue" is 0 when unset, 1 when declined and 2 when accepted.
/// </summary>
public class Consent : MonoBehaviour {

	/// <summary>
	/// Static, so it survives scene reloads. It is reset on quit, so the text is fetched on the
	/// first Start of each launch.
	/// </summary>
	static bool firstRunOnly=true;
	private string appPackage;
	public bool enableRemoteValues;
	public string privacyLink;
	public string privacyTextLink;

	public GameObject AcceptButton;
	public GameObject DeclineButton;
	public GameObject PrivacyPolicyButton;

	// These Texts Shall be displayed if there is an Issue with internet connection, first or will be replaced if the text from server is wrong.
	string PolicyText = "To make this game more fun to you we track how to play it. For example we track when you complete or Fail a specific level /tWe also want to show you some personalized Advertisements but we need yout consent for it. Please make a choice.";
	public Text mText;
	public Text Heading;

	// Use this for initialization
	void Start () {
		Heading.text = "Consent Required!";
		configureConsent ();
		// Ask Consent only First Time and if earlier selection was a Decline.
		if (firstRunOnly || getConsentValue()==1) 
		{
			firstRunOnly = false;
			// Offline, the built-in text is shown and the buttons are enabled at once. Online, the
			// buttons wait for the download to finish.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				mText.text = PolicyText;
				enableAllButtons ();
			} else {
				getTextFromWeb ();
			}
		}

		// For Other Launches Just Initialize With The consent Key.
		if (getConsentValue () == 2) {
			this.gameObject.SetActive (false);
			InitEveryThingAfterConsent (getConsentValue ());
	
		}
	}

	// Set Flag For Advertisement Status
	void setConsentValue(int status)
	{
		// 0 will be Initial Default State
		// 1 will be Declined Status
		// 2 will be accepted Status
		PlayerPrefs.SetInt ("ConsentValue", status);
		AdsUtility.log ("Consent Set to Status.");
	}

	int getConsentValue()
	{
		AdsUtility.log ("Consent Value is " + PlayerPrefs.GetInt ("ConsentValue", 0));
		return PlayerPrefs.GetInt ("ConsentValue",0);
	}

	void InitEveryThingAfterConsent(int ConsentValue)
	{
		AdsUtility.log ("InitEveryThingAfterConsent");

		// Declined Status , Non Personalized
		if (ConsentValue == 1) {
			// false asks ConsoliAds for non-personalised ads.
			ConsoliAds.Instance.initialize (false);
			AdsUtility.log ("Status is False");

		} // Accepted Status
		else if (ConsentValue == 2) {
			ConsoliAds.Instance.initialize (true);
			AdsUtility.log ("Status is True");
		}
		initializeThirdParties ();
		AdsUtility.log ("Init with Value: " + ConsentValue);
	}

	void initializeThirdParties()
	{
		// OnDestroy removes the handler, so a reloaded scene leaves none behind from an earlier screen.
		ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliInitialized;
	}

	void OnDestroy()
	{
		ConsoliAds.onConsoliAdsInitializationSuccess -= onConsoliInitialized;
	}

	public void onConsoliInitialized()
	{
		ConsoliAds.Instance.LoadRewarded (4);
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}


	public void ConsentAccepted()
	{
		setConsentValue (2);
		this.gameObject.SetActive (false);
		InitEveryThingAfterConsent (2);
		AdsUtility.log ("Consent Accepted.");
	}

	public void ConsentDeclined()
	{
		setConsentValue (1);
		this.gameObject.SetActive (false);
		InitEveryThingAfterConsent (1);

		AdsUtility.log ("Consent Declined.");
	}

	public void PrivacyPolicy()
	{
		Application.OpenURL (privacyLink);
	}


	public void getTextFromWeb()
	{
		StartCoroutine (GetTextFromWWW ());
	}

	public void OnApplicationQuit()
	{
		firstRunOnly = true;
		AdsUtility.log ("Consent Destroyed.");
	}

	/// <summary>
	/// Configures Consent Manager
	/// </summary>
	private void configureConsent()
	{
		// Get package name using Unity API
		appPackage = Application.identifier;
	}

	IEnumerator GetTextFromWWW() { 
		// Start a download of the given URL
		WWW www = new WWW (privacyTextLink);

		// Wait until the download is done
		yield return www; 

		// assign text to the render mesh when the download is complete.
		// This will do nothing if server response text is Wrong. : <head><h3>403 Forbidden

		if (www.error != null) {
			AdsUtility.log ("There was");
			mText.text = PolicyText;
			enableAllButtons ();
		} else {
			// Text holding any of these substrings is treated as an HTML error page and the
			// built-in text is kept. This applies even when the substring is inside an ordinary
			// word.
			if (www.text.Contains("head") || www.text.Contains("div") || www.text.Contains("element") ||  www.text.Contains("script")) {
				mText.text = PolicyText;
			} else {
				PolicyText = www.text;
				mText.text = PolicyText;
			}
			enableAllButtons ();
		}
	}

	public void enableAllButtons()
	{
		AcceptButton.SetActive (true);
		DeclineButton.SetActive (true);
		PrivacyPolicyButton.SetActive (true);
	}

}
