/*
 * Drives the ad helper, banners, exit ad, feedback and rate links, the storage permission prompt
 * and gizmo drawing through a launched menu scene, and checks the lines the game prints to the
 * captured console. The interstitial counter lives for the whole run, so the first test calls
 * showAd until the counter's wrap shows in the output before it counts. Banner checks make a
 * consent choice partway through, because that choice changes the extras sent with every later
 * banner load.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsAndStartupTests : SceneTest
{
	[Fact]
	public void ShowAdGivesPlacementZeroEveryThirdCallAndNothingOnceAdsAreRemoved ()
	{
		Launch ();
		// The counter lives for the whole run: with ads on, it comes round within three calls.
		for (int i = 0; i < 3 && !Out.Contains ("Showing CP"); i++)
			AdsUtility.showAd (5);
		// Clearing here means the next calls are counted from just after the wrap. The next two
		// must request placement 5 and never placement 0, and the third brings placement 0.
		ClearOut ();

		AdsUtility.showAd (5);
		AdsUtility.showAd (5);
		// Split gives one more piece than there are matches, so two matches give three pieces, and
		// 3 - 1 = 2.
		Assert.Equal (2, Out.Split ("ConsoliAds interstitial 5").Length - 1);
		Assert.DoesNotContain ("ConsoliAds interstitial 0", Out);
		AdsUtility.showAd (5);
		Assert.Contains ("ConsoliAds interstitial 0", Out);

		ClearOut ();
		// Once ads are removed, showAd prints no interstitial line at all.
		AdsUtility.removeAds ();
		AdsUtility.showAd (5);
		Assert.DoesNotContain ("ConsoliAds interstitial", Out);
	}

	[Fact]
	public void BannersAreSizedAndPlacedAndAskNonPersonalisedAfterADecline ()
	{
		Launch ();
		// The second showBanner destroys the SmartBanner view left by the first one, which the
		// next assertion checks.
		AdsUtility.showBanner ();
		AdsUtility.showBanner ();
		Assert.Contains ("BannerView destroyed: SmartBanner at Top", Out);
		AdsUtility.hideBanner ();
		AdsUtility.showBigBanner (BigBannerPosition.Left);
		AdsUtility.showBigBanner (BigBannerPosition.Right);
		AdsUtility.hideBigBanner ();

		Assert.Contains ("BannerView load: unit admob-banner-unit, SmartBanner at Top, extras []", Out);
		Assert.Contains ("BannerView hidden: SmartBanner at Top", Out);
		// The left and right big banners load at the same size but at different x positions.
		// hideBigBanner then hides the most recent one, the right-hand banner.
		Assert.Contains ("BannerView load: unit admob-banner-unit, 213x163 at 32,114, extras []", Out);
		Assert.Contains ("BannerView load: unit admob-banner-unit, 213x163 at 395,114, extras []", Out);
		Assert.Contains ("BannerView hidden: 213x163 at 395,114", Out);

		// After a decline, later loads of both banner sizes carry npa=1 in their extras.
		Get<Consent> ("Consent").ConsentDeclined ();
		AdsUtility.showBigBanner (BigBannerPosition.Left);
		AdsUtility.showBanner ();
		Assert.Contains ("213x163 at 32,114, extras [npa=1]", Out);
		Assert.Contains ("SmartBanner at Top, extras [npa=1]", Out);
	}

	[Fact]
	public void ExitAdShowsTheNativeDialogThenAnInterstitial ()
	{
		Launch ();
		AdsUtility.showExitAd ();

		// IndexOf returns -1 when the text is absent, so a lower bound of 0 requires the dialog
		// line to be printed. The upper bound requires it to come no later than the interstitial.
		int dialog = Out.IndexOf ("com.gss.consoligssutils.Utills.showExitDialog()");
		Assert.InRange (dialog, 0, Out.IndexOf ("ConsoliAds interstitial 0"));
	}

	[Fact]
	public void FeedbackMailAndRatePageOpenTheirLinks ()
	{
		Launch ();
		AdsUtility.sendFeedbackEmail ("help@example.com");
		AdsUtility.openRateApp ();

		// The mailto link is percent-encoded, with spaces as %20 and the colon as %3A in both the
		// subject and the body.
		Assert.Contains ("Application.OpenURL mailto:help@example.com?subject=Issues%20With%3A%20Game%20Platform%3A%20Android&body=Please%20Type%20Your%20Feedback%20Below", Out);
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Out);
	}

	[Fact]
	public void StoragePermissionsAreAskedOnAndroidOnlyWhileWriteIsNotGranted ()
	{
		Launch ();
		// The first launch on the default platform asks for both storage permissions in a single
		// dialog. A second call afterwards prints no dialog.
		Assert.Contains ("Permission dialog: android.permission.WRITE_EXTERNAL_STORAGE, android.permission.READ_EXTERNAL_STORAGE", Out);
		ClearOut ();
		AndroidPermissionsUsage.Instance.InitiatePermissionsUsage ();
		Assert.DoesNotContain ("Permission dialog", Out);

		// After a reset, switching the platform to the Linux player before launching means no
		// permission dialog appears.
		Engine.Reset ();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Launch ();
		Assert.DoesNotContain ("Permission dialog", Out);
	}

	[Fact]
	public void GizmoDrawsASphereForComAndACubeForAnythingElse ()
	{
		// OnDrawGizmos is a non-public instance method, so it is reached through reflection and
		// invoked with no arguments on each component.
		MethodInfo draw = typeof (Gizmo).GetMethod ("OnDrawGizmos", BindingFlags.Instance | BindingFlags.NonPublic);
		draw.Invoke (new GameObject ("COM").AddComponent<Gizmo> (), null);
		draw.Invoke (new GameObject ("Hips").AddComponent<Gizmo> (), null);

		// The object named COM draws a red sphere of radius 0.01 at the origin. Any other name
		// draws a yellow unit wire cube.
		Assert.Contains ("Gizmos sphere at (0, 0, 0) radius 0.01 in " + Color.red, Out);
		Assert.Contains ("Gizmos wire cube at (0, 0, 0) size (1, 1, 1) in " + Color.yellow, Out);
	}
}
