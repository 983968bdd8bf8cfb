/*
 * Builds the menu scene in code. Each panel object starts inactive, gets its script, and has the
 * fields that script reads filled with children created under it. Build links the panels into the
 * menu manager, then activates the managers, the main menu, the top panel and the consent screen
 * in a fixed order, so their Awake and OnEnable run only after every field they read is set. Root,
 * Child, Add, Btn and Fill are the shared helpers, and BuildGunSelection fills the gun panel from
 * a four-gun table.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene as its scene file would hold it: named objects parented as panels, each field
/// that a script reads wired as the inspector would, blank placeholders for sprites and clips.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// privacyTextLink goes unchanged to the consent screen; the example program passes its first
	/// command-line argument here.
	/// </summary>
	public static void Build (string privacyTextLink = "")
	{
		// Root objects are inactive, so adding a behaviour here runs none of its Awake or OnEnable
		// yet; they run in the activation loop at the end.
		MenuManager manager = Root ("MenuManager").AddComponent<MenuManager> ();
		ConsoliAds ads = Root ("ConsoliAds").AddComponent<ConsoliAds> ();
		ads.adIDList.Admob.AdmobBannerAdUnitID = "admob-banner-unit";
		_SoundManager sound = Root ("SoundManager").AddComponent<_SoundManager> ();
		sound.audioSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.maxedOutClip = new AudioClip { name = "MaxedOutClip" };

		// The one rewarded popup is shared by the main menu and gun selection. It is not in the
		// activation list, so it stays hidden.
		GameObject popup = Root ("RewardedPopup");
		popup.AddComponent<RewardedPopup_ViewPresenter> ();
		Btn ("WatchButton", popup);

		TopPanel_ViewPresenter top = Root ("TopPanel").AddComponent<TopPanel_ViewPresenter> ();
		top.backButton = Btn ("BackButton", top.gameObject).gameObject;
		top.text_coins = Add<Text> ("Coins", top.gameObject);
		top.text_energy = Add<Text> ("Energy", top.gameObject);

		MainMenu_ViewPresenter menu = Root ("MainMenu").AddComponent<MainMenu_ViewPresenter> ();
		menu.rewardedPopup = popup;
		// The exit panel and trail particles are created inactive by passing false.
		menu.exitPanelObject = Child ("ExitPanel", menu.gameObject, false);
		menu.trailParticles = Child ("TrailParticles", menu.gameObject, false);

		GunSelection_ViewPresenter guns = BuildGunSelection (popup);

		LevelSelection_ViewPresenter levels = Root ("LevelSelection").AddComponent<LevelSelection_ViewPresenter> ();
		// Ten levels: button i gets sprite i on its Image, so Level3 shows LevelSprite3.
		levels.img_levelsSprites = new Sprite[10];
		levels.btn_levelSelection = new Button[10];
		for (int i = 0; i < 10; i++) {
			levels.img_levelsSprites [i] = new Sprite { name = "LevelSprite" + i };
			levels.btn_levelSelection [i] = Btn ("Level" + i, levels.gameObject);
			// This works only because Btn has already put an Image on the button's object, which
			// Button.image reads.
			levels.btn_levelSelection [i].image.sprite = levels.img_levelsSprites [i];
		}

		Consent consent = Root ("Consent").AddComponent<Consent> ();
		consent.privacyTextLink = privacyTextLink;
		consent.privacyLink = "https://example.com/privacy";
		consent.Heading = Add<Text> ("Heading", consent.gameObject);
		consent.mText = Add<Text> ("PolicyText", consent.gameObject);
		// The consent buttons start inactive under the consent object.
		consent.AcceptButton = Btn ("AcceptButton", consent.gameObject, false).gameObject;
		consent.DeclineButton = Btn ("DeclineButton", consent.gameObject, false).gameObject;
		consent.PrivacyPolicyButton = Btn ("PrivacyPolicyButton", consent.gameObject, false).gameObject;

		// These links are made while every panel is still inactive, so each one is in place before
		// any Awake or Start can read it.
		manager.TopPanel = top;
		manager.MainMenuPanel = menu;
		manager.GunSelectionPanel = guns;
		manager._levelSelection_Panel = levels;
		// The loading screen and store panel are bare objects with no script, and they stay
		// inactive.
		manager.loadingScreen = Root ("LoadingScreen");
		manager.StorePanel = Root ("StorePanel");

		// As the scene loads: managers first, the top panel after the main menu's first-time
		// coins, and the consent screen over the main menu. The other panels start hidden.
		foreach (Component c in new Component[] { manager, ads, sound, menu, top, consent })
			c.gameObject.SetActive (true);
	}

	/// <summary>
	/// Builds the gun panel inactive, with the shared popup, three slide positions, four guns and
	/// their buy buttons, the stat bars, the texts, and the grenade and armor sub-panels.
	/// </summary>
	static GunSelection_ViewPresenter BuildGunSelection (GameObject popup)
	{
		GunSelection_ViewPresenter view = Root ("GunSelection").AddComponent<GunSelection_ViewPresenter> ();
		GameObject panel = view.gameObject;
		view.rewardedPopup = popup;
		view.centerPosition = Child ("CenterPosition", panel).transform;
		view.leftPosition = Child ("LeftPosition", panel).transform;
		// The left slot is at x = -10 and the right slot at x = 10. The centre slot stays at the
		// origin, because a new Transform has a zero position.
		view.leftPosition.position = new Vector3 (-10f, 0f, 0f);
		view.rightPosition = Child ("RightPosition", panel).transform;
		view.rightPosition.position = new Vector3 (10f, 0f, 0f);

		// Each row is name, coin price, real-money price, then four stats as bar fills from 0 to
		// 1.
		var data = new (string name, int coins, float dollars, float power, float stability, float zoom, float capacity)[] {
			("Pistol", 0, 0f, 0.3f, 0.8f, 0.2f, 0.4f),
			("Shotgun", 500, 0.99f, 0.7f, 0.4f, 0.2f, 0.3f),
			("Rifle", 1500, 1.99f, 0.6f, 0.6f, 0.5f, 0.8f),
			("Sniper", 3000, 2.99f, 0.9f, 0.5f, 1f, 0.2f),
		};
		view.guns = new Menu_Gun[data.Length];
		// There is one buy button fewer than guns, because gun 0 gets none: buyButtons[i - 1]
		// belongs to gun i, so BuyGun2, for the Rifle, is buyButtons[1].
		view.buyButtons = new Button[data.Length - 1];
		for (int i = 0; i < data.Length; i++) {
			Menu_Gun gun = view.guns [i] = Add<Menu_Gun> ("Gun" + i, panel);
			gun.ID = i;
			(gun.gunName, gun.coinsToUnlock, gun.realCurrencyToUnlock, gun.power, gun.stability, gun.zoom, gun.capacity) = data [i];
			// Every gun starts at the right slot.
			gun.transform.position = view.rightPosition.position;
			if (i > 0)
				view.buyButtons [i - 1] = Btn ("BuyGun" + i, panel, false);
		}

		view.btn_nextGun = Btn ("NextButton", panel);
		view.btn_previousGun = Btn ("PreviousButton", panel);
		view.btn_gunEquip = Btn ("EquipButton", panel);
		view.img_equipSprite = new Sprite { name = "EquipSprite" };
		view.img_equippedSprite = new Sprite { name = "EquippedSprite" };
		view.text_gunName = Add<Text> ("GunName", panel);
		view.text_tips = Add<Text> ("Tips", panel);
		view.unlockButtonPriceText = Add<Text> ("UnlockPrice", panel);
		view.text_gunPrice = Add<Text> ("GunPrice", panel);
		view.text_gunCoinsPrice = Add<Text> ("GunCoinsPrice", panel);
		// Each stat bar starts empty, because Fill sets fillAmount to 0.
		view.powerFillImage = Fill ("PowerFill", panel);
		view.stabilityFillImage = Fill ("StabilityFill", panel);
		view.zoomFillImage = Fill ("ZoomFill", panel);
		view.capacityFillImage = Fill ("CapacityFill", panel);
		view.img_weaponLock = Child ("WeaponLock", panel);
		view.playButton = Btn ("PlayButton", panel).gameObject;
		view.BuyCoinBtn = Btn ("BuyCoinsButton", panel).gameObject;
		view.notEnoughCoinsPanel = Child ("NotEnoughCoinsPanel", panel, false);
		view.tipsToShow = new[] { "Headshots kill faster.", "Grenades clear covers.", "Better guns hold more bullets." };

		// The grenade panel is a child of the gun panel, and its own button, texts and bar are
		// created under it.
		GrenadePanel_ViewPresenter grenades = view.grenadePanel = Add<GrenadePanel_ViewPresenter> ("GrenadePanel", panel);
		grenades.btn_grenadeBuy = Btn ("BuyGrenadeButton", grenades.gameObject);
		grenades.text_grenadePrice = Add<Text> ("GrenadePrice", grenades.gameObject);
		grenades.text_grenadeCounter = Add<Text> ("GrenadeCounter", grenades.gameObject);
		grenades.grenadeFillImage = Fill ("GrenadeFill", grenades.gameObject);
		// The armor panel gets no fields.
		view.armorPanel = Add<ArmorPanel_ViewPresenter> ("ArmorPanel", panel);
		return view;
	}

	/// <summary>A top-level object, held inactive until the scene activates it.</summary>
	static GameObject Root (string name)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// active defaults to true, but a child still reports inactive while any parent is inactive,
	/// because activeInHierarchy checks up the chain.
	/// </summary>
	static GameObject Child (string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent.transform);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Makes a named child and adds one component of type T to it.
	/// </summary>
	static T Add<T> (string name, GameObject parent, bool active = true) where T : Component, new()
	{
		return Child (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// The Image is added next to the Button because Button.image looks for it on the same object.
	/// </summary>
	static Button Btn (string name, GameObject parent, bool active = true)
	{
		Button button = Add<Button> (name, parent, active);
		button.gameObject.AddComponent<Image> ();
		return button;
	}

	/// <summary>
	/// fillAmount is set to 0 because an Image here defaults to 1.
	/// </summary>
	static Image Fill (string name, GameObject parent)
	{
		Image image = Add<Image> (name, parent);
		image.fillAmount = 0f;
		return image;
	}
}
