/*
 * Drives the main menu panel: it hides the top panel's back button while active and restores it on
 * disable, grants starter coins once, opens the exit panel on Escape, and routes Play to the gun
 * selection panel through the menu stack.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class MainMenu_ViewPresenter : MonoBehaviour
{
	public GameObject rewardedPopup;
	private MenuManager menuManager;
	public GameObject trailParticles;
	void OnEnable ()
	{
		menuManager = MenuManager.Instance;
		menuManager.TopPanel.backButton.SetActive (false);

		//get coins for the first time only
		if(PlayerPrefs.GetInt("First_Time_Coins",0)==0)
		{
			// The PlayerPrefs flag is set right after the grant, so the 1000 coins are given only
			// once; the grant replaces the coin total rather than adding to it.
			_DataManager.Instance.Coins=1000;
			PlayerPrefs.SetInt("First_Time_Coins",1);
		}
	}

	void OnDisable()
	{
		menuManager.TopPanel.backButton.SetActive (true);
	}

	//check for back pressed
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			exitPanelObject.SetActive (true);
			// The interstitial follows 0.2 seconds after the exit panel opens, and only while
			// ShowAds is on.
			Invoke ("ShowAd_Interstitial_Gameplay",.2f);
		}
	}

	public GameObject exitPanelObject;

	public void Quit ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Setting ShowAds to false stops both interstitial helpers below, since each checks it before
	/// calling ConsoliAds.
	/// </summary>
	public void RemoveAds_Success ()
	{
		Debug.Log ("Remove ads purchased");
		//set show ads false
		_DataManager.Instance.ShowAds = false;
	}
	//play trail particles after delay
	public void Play_Trail_Particles()
	{
		trailParticles.SetActive(true);
	}

	#region onclick_functions

	public void OnClick_Play()
	{
		menuManager.GunSelectionPanel.gameObject.SetActive(true);
		// Pushing this panel lets the next panel's Back action reactivate the main menu.
		menuManager.menuStack.Push(this.gameObject);
		menuManager.MainMenuPanel.gameObject.SetActive(false);
	}

	public void OnClick_MoreGames()
	{
		Application.OpenURL("market://search?q=peltaLor");
	}

	public void OnClick_RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}

	
	#endregion

	//show coins video
	public void Show_FreeCoinsVideo()
	{
		Debug.Log("Free coins rewarded video called");
		AdsUtility.rewardType=AdsUtility.eRewardedVideoRewardType.Free_Coins;
		rewardedPopup.SetActive(true);
	}

	private void ShowAd_Interstitial_MainMenu ()
	{
		//if ads side load
		if(_DataManager.Instance.ShowAds)
		{
			ConsoliAds.Instance.ShowInterstitial (ConsoliAds.eInterstitialType.MainMenu);
			Debug.Log ("Showing menu ads");
		}
		
	}

	private void ShowAd_Interstitial_Gameplay ()
	{
		//if ads side load
		if(_DataManager.Instance.ShowAds)
		{
			ConsoliAds.Instance.ShowInterstitial (ConsoliAds.eInterstitialType.Gameplay);
			Debug.Log ("Showing gameplay ads");
		}
		
	}
}
