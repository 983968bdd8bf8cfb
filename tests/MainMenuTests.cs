/*
 * Checks the main menu after launch: the starting coins and energy in the top panel, the back
 * key's exit panel and delayed interstitial, the store links, the free-coins rewarded video and
 * removing ads.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	[Fact]
	public void OpeningGivesCoinsOnceAndTheTopPanelShowsCoinsAndEnergy ()
	{
		Launch ();

		Assert.Equal ("1000", Text ("Coins"));
		Assert.Equal ("5 / 5", Text ("Energy"));
		Assert.False (Shown ("BackButton"));
		OpenGunSelection ();
		Assert.True (Shown ("BackButton"));

		// Coins set after the first launch survive a reset and relaunch, so the 1000 starting
		// coins are given only once.
		Data.Coins = 40;
		Engine.Reset ();
		Launch ();
		Assert.Equal ("40", Text ("Coins"));
	}

	[Fact]
	public void BackKeyOpensTheExitPanelThenAnInterstitialAndQuitQuits ()
	{
		Launch ();
		// Releasing Escape and stepping once opens the exit panel. The interstitial is still
		// absent at 0.1 s and has appeared by 0.25 s.
		Engine.ReleaseKey (KeyCode.Escape);
		Engine.Step ();

		Assert.True (Shown ("ExitPanel"));
		Wait (0.1f);
		Assert.DoesNotContain ("ConsoliAds interstitial Gameplay", Out);
		Wait (0.15f);
		Assert.Contains ("ConsoliAds interstitial Gameplay", Out);

		Menu.MainMenuPanel.Quit ();
		Assert.Contains ("Application.Quit", Out);
	}

	[Fact]
	public void MoreGamesAndRateUsOpenTheStore ()
	{
		Launch ();
		Menu.MainMenuPanel.OnClick_MoreGames ();
		Menu.MainMenuPanel.OnClick_RateUs ();

		Assert.Contains ("Application.OpenURL market://search?q=peltaLor", Out);
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Out);
	}

	[Fact]
	public void FreeCoinsVideoRewardsOnceItIsLoaded ()
	{
		Launch ();
		Menu.MainMenuPanel.Show_FreeCoinsVideo ();
		RewardedPopup_ViewPresenter popup = Get<RewardedPopup_ViewPresenter> ("RewardedPopup");
		// Before consent no video is loaded, so Watch shows a toast, requests rewarded placement 4
		// and grants no coins.
		popup.OnClick_Watch ();

		Assert.Contains ("showToast(No Video is Availble, Please Try Later.)", Out);
		Assert.Contains ("ConsoliAds load rewarded 4", Out);
		Assert.Equal (1000, Data.Coins);

		// After consent and one step, Watch adds freeCoins, updates the coin label and closes the
		// popup.
		AcceptConsent ();
		popup.OnClick_Watch ();
		Assert.Equal (1000 + popup.freeCoins, Data.Coins);
		Assert.Equal ((1000 + popup.freeCoins).ToString (), Text ("Coins"));
		Assert.False (Shown ("RewardedPopup"));
	}

	[Fact]
	public void RemoveAdsStopsInterstitialsAndBannersEverywhere ()
	{
		Launch ();
		// After RemoveAds_Success, ShowAds is false, and neither the exit flow nor the banner
		// calls print any ad line.
		Menu.MainMenuPanel.RemoveAds_Success ();
		Engine.ReleaseKey (KeyCode.Escape);
		Wait (0.3f);
		AdsUtility.showBanner ();
		AdsUtility.showBigBanner ();

		Assert.False (Data.ShowAds);
		Assert.DoesNotContain ("ConsoliAds interstitial", Out);
		Assert.DoesNotContain ("BannerView load", Out);
	}
}
