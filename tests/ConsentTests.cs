/*
 * Checks the consent panel shown on launch: where its policy text comes from, what Accept and
 * Decline store and start, and when a later launch asks again. Policy replies are served from
 * temporary files addressed by file URIs. A null reply leaves the file uncreated, so the fetch
 * fails.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ConsentTests : SceneTest
{
	/// <summary>
	/// Each call names its file with a new Guid, so no two tests share a file. With a null reply
	/// nothing is written and the URI points at a missing file.
	/// </summary>
	static string PolicyFile (string reply)
	{
		string file = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".txt");
		if (reply != null)
			File.WriteAllText (file, reply);
		return new Uri (file).AbsoluteUri;
	}

	[Fact]
	public void FirstLaunchShowsTheFetchedPolicyThenTheButtons ()
	{
		Launch (PolicyFile ("We track play to make the game better."));

		Assert.Equal ("Consent Required!", Text ("Heading"));
		Assert.Equal ("We track play to make the game better.", Text ("PolicyText"));
		Assert.True (Shown ("AcceptButton") && Shown ("DeclineButton") && Shown ("PrivacyPolicyButton"));
	}

	/// <summary>
	/// An HTML-looking reply, a failed fetch and an unreachable network all keep the built-in text.
	/// The third row serves plain text but goes offline first, so that text must still go unused.
	/// </summary>
	[Theory]
	[InlineData ("<div>403 Forbidden</div>", true)]
	[InlineData (null, true)]
	[InlineData ("Plain policy text", false)]
	public void AnHtmlReplyAFailedFetchOrNoNetworkKeepTheBuiltInText (string reply, bool online)
	{
		if (!online)
			Application.internetReachability = NetworkReachability.NotReachable;
		Launch (PolicyFile (reply));

		Assert.StartsWith ("To make this game more fun", Text ("PolicyText"));
		Assert.True (Shown ("AcceptButton") && Shown ("DeclineButton") && Shown ("PrivacyPolicyButton"));
	}

	/// <summary>
	/// Accept stores 2 and Decline stores 1, and ads then start with the matching personalised
	/// flag.
	/// </summary>
	[Theory]
	[InlineData (true, 2, "True")]
	[InlineData (false, 1, "False")]
	public void AcceptOrDeclineStoresTheChoiceAndInitialisesAds (bool accept, int stored, string personalised)
	{
		Launch ();
		Consent consent = Get<Consent> ("Consent");
		if (accept)
			consent.ConsentAccepted ();
		else
			consent.ConsentDeclined ();

		Assert.Equal (stored, PlayerPrefs.GetInt ("ConsentValue"));
		Assert.False (Shown ("Consent"));
		Assert.Contains ("personalised ads: " + personalised, Out);
		// Rewarded placement 4 is not available straight after the choice and becomes available
		// after one more engine step.
		Assert.False (ConsoliAds.Instance.IsRewardedVideoAvailable (4));
		Engine.Step ();
		Assert.True (ConsoliAds.Instance.IsRewardedVideoAvailable (4));
	}

	[Theory]
	[InlineData (1, true)]
	[InlineData (2, false)]
	public void ALaterLaunchAsksAgainOnlyAfterADecline (int stored, bool asks)
	{
		// A value stored before launch stands for an earlier choice. On the second launch a stored
		// 1 shows the consent buttons again, while a stored 2 skips them and starts personalised
		// ads.
		PlayerPrefs.SetInt ("ConsentValue", stored);
		Launch ();
		Engine.Reset ();
		Launch ();

		Assert.Equal (asks, Shown ("Consent") && Shown ("AcceptButton"));
		Assert.Equal (!asks, Out.Contains ("personalised ads: True"));
	}

	[Fact]
	public void PrivacyPolicyOpensThePrivacyLink ()
	{
		Launch ();
		Consent consent = Get<Consent> ("Consent");
		consent.PrivacyPolicy ();

		Assert.Contains ("Application.OpenURL " + consent.privacyLink, Out);
	}
}
