/*
 * Runs the gun selection panel as a carousel of Menu_Gun objects: the shown gun sits at
 * centerPosition, guns already passed move to leftPosition, and guns not yet reached wait at
 * rightPosition, each move tweened with DOTween. currentGunSelected is the shared index that
 * navigation, the stat bars, the lock and price UI, equipping and buying all read. Lock state
 * comes from _DataManager, and purchases write back to it. Each change sets changeGun so Update
 * eases the four stat bars toward the new gun for about a second. Equipping toggles the Play
 * button, which hands off to the level selection panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using GameAnalyticsSDK;

public class GunSelection_ViewPresenter : MonoBehaviour
{
	[Space(10)][Header("UI Elements")][Space(5)]
	public Image powerFillImage;
	public Image stabilityFillImage;
	public Image zoomFillImage;
	public Image capacityFillImage;

	public Text unlockButtonPriceText;
	public Text text_gunName;
	public Text text_tips;
	public GameObject notEnoughCoinsPanel;
	public GameObject playButton;
	public GameObject BuyCoinBtn;
	public GameObject img_weaponLock;
	public Sprite img_equippedSprite;
	public Sprite img_equipSprite;
	public GameObject rewardedPopup;
	public Text text_gunPrice;
	public Text text_gunCoinsPrice;
	/// <summary>
	/// Holds one button per gun after the first, so the gun at index n uses buyButtons[n - 1]; gun
	/// 0 has none.
	/// </summary>
	public Button[] buyButtons;

	[Header ("Button References")]
	public Button btn_nextGun;
	public Button btn_previousGun;
	public Button btn_gunEquip;

	[Header ("Canvas Positions")]
	public Transform centerPosition;
	public Transform leftPosition;
	public Transform rightPosition;

	//presenter
	public GrenadePanel_ViewPresenter grenadePanel;

	public ArmorPanel_ViewPresenter armorPanel;

	//guns
	public Menu_Gun[] guns;

	public string[] tipsToShow;

	//scroll view for guns
	private ScrollRect scrollView;

	//active gun
	private Menu_Gun activeGun;

	//menumanager to access its functions
	private MenuManager menuManager;

	//current gun selection 
	private int currentGunSelected;

	//var to compare initial and final values of imgs( to lerp smoothly )
	private bool changeGun;
	/// <summary>
	/// True only after Equip was pressed for the gun now shown; each enable and every gun change
	/// reset it to false and hide the Play button.
	/// </summary>
	private bool gunEquipped;
	/// <summary>
	/// Multiplied by Time.deltaTime, this is the fraction of the remaining gap each stat bar covers
	/// per frame; at 3 and 60 fps that is about 0.05.
	/// </summary>
	public float lerpFactor = 3f;

	private void OnEnable ()
	{
		menuManager = MenuManager.Instance;

		Debug.Log ("OnEnable -> gun ?: " + _DataManager.Instance.Gun_Selected);

		// Each enable restarts at gun 0, whatever gun is cached in _DataManager, with Previous
		// disabled since there is no earlier gun.
		activeGun = guns [0];
		currentGunSelected = 0;

		//disable previous button
		btn_previousGun.interactable = false;
		btn_nextGun.interactable = true;
		 
		BuyCoinBtn.SetActive (false);
		text_gunPrice.gameObject.SetActive (false);
	
		Set_GunLock_Unlock_State (currentGunSelected);

		//update gun 0 UI
		Update_UI (guns [currentGunSelected]);
		// Update eases the bars only while changeGun is true; the delayed Change_Gun clears it
		// after one second.
		changeGun = true;
		Invoke ("Change_Gun", 1f);

		//update gun name
		text_gunName.text = activeGun.gunName;

		// Gun 0 is always unlocked; guns from index 1 take their lock state from _DataManager on
		// each enable, so unlocks recorded there appear here.
		guns [0].isLocked = false;

		//check for if gun is locked
		for (int j = 1; j < guns.Length; j++) {
			//if unlocked , show unlocked
			if (_DataManager.Instance.Is_Gun_Unlocked (j)) {
				Debug.Log (guns [j] + " is unlocked");
				guns [j].isLocked = false;
			}
			//if locked, show locked
			else {
				Debug.Log (guns [j] + " is locked");
				guns [j].isLocked = true;
			}
		}

		//if gun is locked
		if (guns [currentGunSelected].isLocked) {
			btn_gunEquip.interactable = false;
			img_weaponLock.SetActive (true);
		}
		else {
			btn_gunEquip.interactable = true;
			img_weaponLock.SetActive (false);
		}

		// OnDisable left guns 1 onward at rightPosition, so centering gun 0 restores the starting
		// layout.
		guns [0].transform.position = centerPosition.position;

		gunEquipped = false;
		btn_gunEquip.image.sprite = img_equipSprite;
		playButton.SetActive (false);

		//invoke show tips 
		if (tipsToShow.Length > 0) {
			// The interval is drawn once per enable, between 2 and 4 seconds; OnDisable cancels
			// the repeat.
			InvokeRepeating ("ShowTips", 0f, UnityEngine.Random.Range (2f, 4f));
		}

		//analytics for gun selection panel
		GameAnalytics.NewDesignEvent("Gun selection");
	}
	public void OnClick_GunEquip ()
	{
		Menu_Gun gun = guns [currentGunSelected];

		// Only an unlocked gun's ID is stored, in both _DataManager and Constants; for a locked
		// gun just the unlock text is set.
		if (!gun.isLocked) {
			//cache this value
			_DataManager.Instance.Gun_Selected = gun.ID;

			Constants.gunSelected = gun.ID;

			Debug.Log ("Selected Gun : " + Constants.gunSelected);
		} 
		else {unlockButtonPriceText.text="Unlock for "+ gun.realCurrencyToUnlock;
	
		}

		// Each press flips the equip state, and the Play button is shown only while it is true.
		gunEquipped = !gunEquipped;
		btn_gunEquip.image.sprite = gunEquipped == true ? img_equippedSprite : img_equipSprite;

		//if equipped
		if (gunEquipped) {
			btn_gunEquip.image.sprite = img_equippedSprite;
			playButton.SetActive (true);
		} 
		//if not equipped
		else {
			btn_gunEquip.image.sprite = img_equipSprite;
			playButton.SetActive (false);
		}
	}

	public void OnClick_GunPurchase (Menu_Gun gun)
	{
		Debug.Log ("Active Gun from purchasing : " + gun.gunName);

		gun.isLocked = false;

		//cache this value:GUN ID
		_DataManager.Instance.Unlock_Gun (gun.ID);

		BuyCoinBtn.SetActive (false);
		// The offset-by-one layout means a gun with ID 3 hides buyButtons[2].
		buyButtons[gun.ID-1].gameObject.SetActive(false);
		text_gunPrice.gameObject.SetActive (false);
		text_gunCoinsPrice.gameObject.SetActive (false);

		img_weaponLock.SetActive (false);

		btn_gunEquip.interactable = true;
	}

	/// <summary>
	/// Each call moves a bar only part of the remaining gap, so when called every frame for one
	/// second at about 60 fps, a bar going from 0 toward 1 ends near 0.95 rather than exactly 1.
	/// </summary>
	private void Update_UI (Menu_Gun gun)
	{
		powerFillImage.fillAmount = Mathf.Lerp (powerFillImage.fillAmount, gun.power, lerpFactor * Time.deltaTime);
		stabilityFillImage.fillAmount = Mathf.Lerp (stabilityFillImage.fillAmount, gun.stability, lerpFactor * Time.deltaTime);
		zoomFillImage.fillAmount = Mathf.Lerp (zoomFillImage.fillAmount, gun.zoom, lerpFactor * Time.deltaTime);
		capacityFillImage.fillAmount = Mathf.Lerp (capacityFillImage.fillAmount, gun.capacity, lerpFactor * Time.deltaTime);
	}

	private void OnDisable ()
	{
		//throw all imgs out
		for (int i = 1; i < guns.Length; i++) {
			// A zero-length tween places guns 1 onward at rightPosition at once, ready for the
			// next enable; gun 0 is placed by OnEnable.
			guns [i].transform.DOMove (rightPosition.position, 0f);
		}

		CancelInvoke ("ShowTips");
	}


	/// <summary>
	/// Changing guns with next or previous
	/// </summary>
	public void Gun_Change (bool nextGun)
	{
		if (nextGun) {

			if (!btn_previousGun.interactable) {
				btn_previousGun.interactable = true;
			}
			//throw out current gun 
			guns [currentGunSelected].transform.DOMove (leftPosition.position, 0.4f);

			//next gun 
			currentGunSelected = currentGunSelected + 1;

			//if sum exceeds total guns, keep guns total
			if (currentGunSelected >= guns.Length - 1) {
				// The index stops at guns.Length - 1; with 5 guns, moving from index 3 to 4
				// disables Next.
				btn_nextGun.interactable = false;
				currentGunSelected = guns.Length - 1;
			} else {
				btn_nextGun.interactable = true;
			}
			Debug.Log ("Moving * " + guns [currentGunSelected].name + " * to center");
			//next gun to center
			guns [currentGunSelected].transform.DOMove (centerPosition.position, 0.4f);
			//active gun
			activeGun = guns [currentGunSelected];
		} else {

			if (!btn_nextGun.interactable) {
				btn_nextGun.interactable = true;
			}
			//throw out current gun
			guns [currentGunSelected].transform.DOMove (rightPosition.position, 0.4f);

			//previous gun 
			currentGunSelected = currentGunSelected - 1;

			//if sum exceeds total guns, keep guns total
			if (currentGunSelected <= 0) {
				// Going back from index 1 to 0 disables Previous.
				currentGunSelected = 0;
				btn_previousGun.interactable = false;
			} else {
				btn_previousGun.interactable = true;
			}
			//previous gun to center
			guns [currentGunSelected].transform.DOMove (centerPosition.position, 0.4f);
			//active gun
			activeGun = guns [currentGunSelected];
		}
		Set_GunLock_Unlock_State (currentGunSelected);

		//update gun name

		text_gunName.text = activeGun.gunName;

		changeGun = true;

		// Earlier scheduled Change_Gun calls are not cancelled, so after quick clicks the bars can
		// stop easing less than a second after the latest change.
		Invoke ("Change_Gun", 1f);


		//if gun is locked && Equip button
		if (guns [currentGunSelected].isLocked) {
			btn_gunEquip.interactable = false;
			img_weaponLock.SetActive (true);

			BuyCoinBtn.SetActive (true);
			// A locked gun shows its buy button at index - 1; gun 0 never reaches this branch
			// because it is always unlocked.
			buyButtons [currentGunSelected - 1].gameObject.SetActive (true);
			text_gunPrice.gameObject.SetActive (true);
			text_gunCoinsPrice.gameObject.SetActive (true);
		}
		//if gun is unlocked
		else {
			btn_gunEquip.interactable = true;
			img_weaponLock.SetActive (false);

			BuyCoinBtn.SetActive (false);
		}

		//gun euip and play buttons

		gunEquipped = false;
		// Switching guns always clears the equip state, so Equip must be pressed again before Play
		// appears.
		btn_gunEquip.image.sprite = img_equipSprite;
		playButton.SetActive (false);

		if(currentGunSelected==0)
		{
			// Gun 0 has no price, so the price texts stay hidden even if they were shown for the
			// previous gun.
			text_gunPrice.gameObject.SetActive(false);
			text_gunCoinsPrice.gameObject.SetActive(false);
		}
	}

	private void Update ()
	{
		if (changeGun) {
			Update_UI (guns [currentGunSelected]);
		}
	}

	private void Change_Gun ()
	{
		changeGun = false;
	}

	private void ShowTips ()
	{
		text_tips.text = tipsToShow [UnityEngine.Random.Range (0, tipsToShow.Length)];
	}

	public void OnClick_PlayGunSelection ()
	{
		// Energy is consumed first; the panel is then pushed onto menuStack so the level selection
		// Back button can pop and reactivate it, and deactivating this panel runs OnDisable.
		MenuManager.Instance.TopPanel.Consume_Energy ();
		menuManager._levelSelection_Panel.gameObject.SetActive (true);

		menuManager.menuStack.Push (this.gameObject);

		menuManager.GunSelectionPanel.gameObject.SetActive (false);
	}

	private void Set_GunLock_Unlock_State (int gundId)
	{
		//disable all buttons 
		for (int j = 0; j < buyButtons.Length; j++) {
			buyButtons [j].gameObject.SetActive (false);

		}
		// After all buy buttons are hidden, gun 0 returns at once since it has no buy button or
		// price.
		if (gundId == 0) {
			

			return;
		}

		Debug.Log ("Gun name : " + guns [gundId] + " --- button name : " + buyButtons [gundId - 1].name);

		//if gun is not unlocked
		if (!_DataManager.Instance.Is_Gun_Unlocked (gundId)) {
			//set text
			text_gunPrice.gameObject.SetActive (true);
			text_gunCoinsPrice.gameObject.SetActive (true);
			//set unlock button true
			buyButtons [gundId - 1].gameObject.SetActive (true);
			// A locked gun shows both prices: the real-money price after "PRICE : $" and the coin
			// price as a bare number.
			text_gunPrice.text = "PRICE : $" + guns[gundId].realCurrencyToUnlock.ToString ();

			text_gunCoinsPrice.text = guns[gundId].coinsToUnlock.ToString ();
		}
		//if gun is unlocked
		else {
			text_gunPrice.gameObject.SetActive (false);
			text_gunCoinsPrice.gameObject.SetActive (false);
			return;
		}
	}

	public void Grenade_RewardedVideo()
	{
		// The reward type is set before the rewarded popup is shown.
		AdsUtility.rewardType=AdsUtility.eRewardedVideoRewardType.Give_grenade;
		rewardedPopup.SetActive(true);
	}
	
	public void BuyFromCoins()
	{
		// Buying needs at least the coin price, so 500 coins buys a 500-coin gun and leaves 0;
		// coins are deducted and the top panel refreshed before the unlock is recorded.
		if(_DataManager.Instance.Coins>=guns[currentGunSelected].coinsToUnlock)
		{
			_DataManager.Instance.Coins-=guns[currentGunSelected].coinsToUnlock;
			menuManager.TopPanel.Update_Top_Panel();
			OnClick_GunPurchase(guns[currentGunSelected]);
		}
		else
			notEnoughCoinsPanel.SetActive(true);
	}
}
