using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Project code keeps static state (AdsUtility's counter, Consent.firstRunOnly, ConsoliAds events).
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh launch: the last one quits, the engine drops its objects, PlayerPrefs are
/// emptied, and what the game and the stand-ins print is captured.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter ();

	protected SceneTest ()
	{
		Application.Quit ();
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Console.SetOut (output);
	}

	protected string Out { get { return output.ToString (); } }

	protected void ClearOut () { output.GetStringBuilder ().Clear (); }

	protected static void Launch (string privacyTextLink = "")
	{
		MenuScene.Build (privacyTextLink);
		Engine.Step ();
	}

	protected static void Wait (float seconds)
	{
		for (float t = 0f; t < seconds; t += Time.deltaTime)
			Engine.Step ();
	}

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	protected static bool Shown (string name) { return GameObject.Find (name) != null; }

	protected static string Text (string name) { return Get<Text> (name).text; }

	protected static bool Interactable (string name) { return Get<Button> (name).interactable; }

	protected static MenuManager Menu { get { return MenuManager.Instance; } }

	protected static _DataManager Data { get { return _DataManager.Instance; } }

	protected static GunSelection_ViewPresenter OpenGunSelection ()
	{
		Menu.MainMenuPanel.OnClick_Play ();
		return Menu.GunSelectionPanel;
	}

	protected static void AcceptConsent ()
	{
		Get<Consent> ("Consent").ConsentAccepted ();
		Engine.Step ();
	}
}
