/*
 * Opens level selection through gun selection's Play button and checks which level buttons are
 * enabled, how a choice is stored, paging through level sprites, the loading sequence before
 * gameplay, and the store button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : SceneTest
{
	/// <summary>
	/// Going through Play spends energy and returns the panel that MenuManager holds.
	/// </summary>
	static LevelSelection_ViewPresenter OpenLevelSelection ()
	{
		OpenGunSelection ().OnClick_PlayGunSelection ();
		return Menu._levelSelection_Panel;
	}

	[Fact]
	public void UnlockedLevelsAreEnabledAndSelectionIsStored ()
	{
		// With the last unlocked level set to 3, buttons 1 to 3 are enabled and 4 to 9 are
		// disabled.
		PlayerPrefs.SetInt (Constants.lastLevelUnlock, 3);
		Launch ();
		LevelSelection_ViewPresenter view = OpenLevelSelection ();

		for (int i = 1; i < 10; i++)
			Assert.Equal (i <= 3, Interactable ("Level" + i));
		view.Select_Level (2);
		Assert.Equal (2, Data.CurrentLevelNo);
		view.Select_Level_Random (7);
		Assert.Equal (7, Constants.levelSelected);
		// An argument of 7 is stored as given, while with 12 the stored level stays within 0 to 8
		// across all fifty tries.
		for (int i = 0; i < 50; i++) {
			view.Select_Level_Random (12);
			Assert.InRange (Constants.levelSelected, 0, 8);
		}
		// Paging forward puts sprite 9 on the first slot, and paging back restores sprite 0.
		view.Change_Levels (true);
		Assert.Equal ("LevelSprite9", Get<Image> ("Level0").sprite.name);
		view.Change_Levels (false);
		Assert.Equal ("LevelSprite0", Get<Image> ("Level0").sprite.name);
	}

	[Fact]
	public void SelectShowsLoadingThenAnInterstitialThenLoadsGameplay ()
	{
		Launch ();
		OpenLevelSelection ().OnSelectPress ();

		Assert.True (Shown ("LoadingScreen"));
		Assert.False (Shown ("LevelSelection"));
		// At 0.25 s the interstitial has been requested but no scene has loaded yet. About two
		// seconds in, Gameplay loads.
		Wait (0.25f);
		Assert.Contains ("ConsoliAds interstitial SelectionScene", Out);
		Assert.DoesNotContain ("LoadScene", Out);
		Wait (1.8f);
		Assert.Contains ("SceneManager.LoadScene Gameplay", Out);
	}

	[Fact]
	public void StoreOpensAndIsPushedOnTheMenuStack ()
	{
		Launch ();
		LevelSelection_ViewPresenter view = OpenLevelSelection ();
		view.Onclick_Store ();

		Assert.True (Shown ("StorePanel"));
		Assert.False (Shown ("LevelSelection"));
		// Opening the store hides level selection and pushes it onto the menu stack.
		Assert.Same (view.gameObject, Menu.menuStack.Peek ());
	}
}
