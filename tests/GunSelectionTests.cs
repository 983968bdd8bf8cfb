/*
 * Exercises the gun selection panel opened from the main menu. It covers browsing with Gun_Change,
 * the lock, price and buy controls, equipping, paying with coins or a purchase, moving on to level
 * selection with energy, and the grenade panel. A fresh launch gives 1000 coins with only gun 0
 * unlocked, and tests unlock more through Data. Wait steps the engine so the stat bars can be
 * watched while they animate.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GunSelectionTests : SceneTest
{
	[Fact]
	public void BrowsingShowsTheGunItsPricesAndLerpsTheStatBars ()
	{
		Launch ();
		GunSelection_ViewPresenter view = OpenGunSelection ();
		Image power = Get<Image> ("PowerFill");
		// Just over a second after opening, the power bar has settled between 0.27 and 0.3 for the
		// first gun, and the tip shown is one of tipsToShow.
		Wait (1.1f);
		Assert.Contains (Text ("Tips"), view.tipsToShow);
		Assert.InRange (power.fillAmount, 0.27f, 0.3f);
		view.Gun_Change (true);

		Assert.Equal ("Shotgun", Text ("GunName"));
		Assert.True (Shown ("WeaponLock") && Shown ("BuyGun1") && Shown ("BuyCoinsButton"));
		Assert.Equal ("PRICE : $0.99", Text ("GunPrice"));
		Assert.Equal ("500", Text ("GunCoinsPrice"));
		Assert.True (Interactable ("PreviousButton"));
		// Half a second after switching guns, the bar is partway to its new value (0.4 to 0.65).
		// By 1.1 s it stops between 0.65 and 0.7, and further waiting leaves it unchanged, so the
		// lerp ends rather than drifting.
		Wait (0.5f);
		Assert.InRange (power.fillAmount, 0.4f, 0.65f);
		Wait (0.6f);
		float stopped = power.fillAmount;
		Assert.InRange (stopped, 0.65f, 0.7f);
		Wait (0.5f);
		Assert.Equal (stopped, power.fillAmount);
	}

	[Fact]
	public void BuyButtonsShowForLockedGunsAndTheEndsDisableTheirButtons ()
	{
		Launch ();
		// With gun 2 unlocked, gun 0 shows no price or lock and Previous is disabled at the first
		// index. Locked gun 1 shows its buy controls, unlocked gun 2 hides them, and gun 3 is last
		// because Next is disabled there.
		Data.Unlock_Gun (2);
		GunSelection_ViewPresenter view = OpenGunSelection ();
		Assert.False (Shown ("GunPrice") || Shown ("BuyGun1") || Shown ("WeaponLock"));
		Assert.False (Interactable ("PreviousButton"));

		view.Gun_Change (true);
		Assert.True (Shown ("BuyGun1") && Shown ("GunPrice") && Shown ("GunCoinsPrice"));
		view.Gun_Change (true);
		Assert.False (Shown ("BuyGun2") || Shown ("GunPrice") || Shown ("GunCoinsPrice") || Shown ("WeaponLock"));
		Assert.True (Interactable ("EquipButton"));
		view.Gun_Change (true);
		Assert.False (Interactable ("NextButton"));

		// Three steps back return to the Pistol at index 0.
		view.Gun_Change (false);
		view.Gun_Change (false);
		view.Gun_Change (false);
		Assert.Equal ("Pistol", Text ("GunName"));
		Assert.False (Interactable ("PreviousButton"));
		Assert.True (Interactable ("NextButton"));
	}

	[Fact]
	public void EquipSavesTheGunAndTogglesThePlayButton ()
	{
		Launch ();
		Data.Unlock_Gun (1);
		GunSelection_ViewPresenter view = OpenGunSelection ();
		view.Gun_Change (true);
		// The first equip saves index 1 to both Data and Constants and shows Play. Equipping the
		// same gun again switches back to EquipSprite and hides Play.
		view.OnClick_GunEquip ();

		Assert.Equal (1, Data.Gun_Selected);
		Assert.Equal (1, Constants.gunSelected);
		Assert.Equal ("EquippedSprite", Get<Image> ("EquipButton").sprite.name);
		Assert.True (Shown ("PlayButton"));
		view.OnClick_GunEquip ();
		Assert.Equal ("EquipSprite", Get<Image> ("EquipButton").sprite.name);
		Assert.False (Shown ("PlayButton"));
	}

	[Fact]
	public void BuyingWithCoinsUnlocksForGoodAndTooFewCoinsOpenTheirPanel ()
	{
		Launch ();
		GunSelection_ViewPresenter view = OpenGunSelection ();
		view.Gun_Change (true);
		// Gun 1 costs 500 coins, so 1000 - 500 leaves 500, and the unlock is recorded in Data.
		view.BuyFromCoins ();

		Assert.Equal ("500", Text ("Coins"));
		Assert.True (Data.Is_Gun_Unlocked (1));
		Assert.False (Shown ("WeaponLock") || Shown ("BuyGun1") || Shown ("GunPrice"));
		Assert.True (Interactable ("EquipButton"));

		view.Gun_Change (true);
		// With 500 coins left, gun 2 cannot be bought. The not-enough panel opens and both the
		// coins and the lock stay unchanged.
		view.BuyFromCoins ();
		Assert.True (Shown ("NotEnoughCoinsPanel"));
		Assert.Equal (500, Data.Coins);
		Assert.False (Data.Is_Gun_Unlocked (2));

		// OnClick_GunPurchase unlocks gun 3 without taking any coins.
		view.OnClick_GunPurchase (view.guns [3]);
		Assert.True (Data.Is_Gun_Unlocked (3));
		Assert.Equal (500, Data.Coins);

		// After the panel is toggled off and on, the next gun browsed to still shows no lock.
		view.gameObject.SetActive (false);
		view.gameObject.SetActive (true);
		view.Gun_Change (true);
		Assert.False (Shown ("WeaponLock"));
	}

	[Fact]
	public void PlayUsesEnergyAndOpensLevelSelectionWhoseBackReturns ()
	{
		Launch ();
		// Play takes one energy from 5 and swaps gun selection for level selection, and Back swaps
		// them again.
		OpenGunSelection ().OnClick_PlayGunSelection ();

		Assert.Equal ("4 / 5", Text ("Energy"));
		Assert.True (Shown ("LevelSelection"));
		Assert.False (Shown ("GunSelection"));
		Menu._levelSelection_Panel.On_Back_Pressed ();
		Assert.True (Shown ("GunSelection"));
		Assert.False (Shown ("LevelSelection"));

		// With the stored energy at 0, consuming once more still shows 0 / 5, so the count does
		// not go below zero.
		PlayerPrefs.SetInt ("Energy", 0);
		Menu.TopPanel.Consume_Energy ();
		Assert.Equal ("0 / 5", Text ("Energy"));
	}

	[Fact]
	public void GrenadesAreBoughtAndGivenByVideo ()
	{
		Launch ();
		// Accepting consent makes the rewarded video available, so Watch grants one grenade.
		// Buying one then adds a second for 100 coins.
		AcceptConsent ();
		GunSelection_ViewPresenter view = OpenGunSelection ();
		Assert.Equal ("0 / 10", Text ("GrenadeCounter"));
		Assert.Equal ("PRICE : 100", Text ("GrenadePrice"));

		view.Grenade_RewardedVideo ();
		Get<RewardedPopup_ViewPresenter> ("RewardedPopup").OnClick_Watch ();
		Assert.Equal ("1 / 10", Text ("GrenadeCounter"));
		view.grenadePanel.Buy_Grenade ();
		Assert.Equal (2, Data.Grenade);
		Assert.Equal ("2 / 10", Text ("GrenadeCounter"));
		Assert.Equal (900, Data.Coins);
	}

	[Fact]
	public void GrenadePricesRiseUpToTheCapAndTooFewCoinsChangeNothing ()
	{
		Launch ();
		GrenadePanel_ViewPresenter grenades = OpenGunSelection ().grenadePanel;
		grenades.Buy_Grenade ();
		Assert.Equal ("PRICE : 150", Text ("GrenadePrice"));
		grenades.Buy_Grenade ();
		grenades.Buy_Grenade ();
		// Prices rise by 50 per purchase (100, 150, 200), so 450 comes off the starting 1000.
		Assert.Equal (1000 - 100 - 150 - 200, Data.Coins);
		Assert.Equal ("3 / 10", Text ("GrenadeCounter"));

		// The panel is toggled off and on after Data is changed, before buying. At 9 grenades one
		// purchase reaches the cap of 10: the price text changes, the button is disabled and the
		// maxed-out clip plays.
		Data.Grenade = 9;
		grenades.gameObject.SetActive (false);
		grenades.gameObject.SetActive (true);
		grenades.Buy_Grenade ();
		Assert.Equal ("MAX GRENADES EQUIPPED", Text ("GrenadePrice"));
		Assert.False (Interactable ("BuyGrenadeButton"));
		Assert.Contains ("AudioSource plays MaxedOutClip", Out);

		// 50 coins is less than the first price of 100, so the not-enough panel opens and neither
		// the grenades nor the coins change.
		Data.Grenade = 0;
		Data.Coins = 50;
		grenades.gameObject.SetActive (false);
		grenades.gameObject.SetActive (true);
		grenades.Buy_Grenade ();
		Assert.True (Shown ("NotEnoughCoinsPanel"));
		Assert.Equal (0, Data.Grenade);
		Assert.Equal (50, Data.Coins);
	}
}
