using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using GameAnalyticsSDK;

/// <summary>
/// Lists the levels, locks the ones not reached yet, and loads the gameplay scene.
/// </summary>
public class LevelSelection_ViewPresenter : MonoBehaviour
{
	public Sprite[] img_levelsSprites;
	public Button[] btn_levelSelection;

	private int minRange;

	public void Select_Level (int levelNo)
	{
		
		Debug.Log ("Selected Level no: " + levelNo);

		Debug.Log ("Level Debug Mode");

		//cache this value
		_DataManager.Instance.CurrentLevelNo= levelNo;
	}

	private void OnEnable ()
	{
		Debug.Log ("Checking levels in OnEnable");
		Check_Level_Locking ();
		minRange = 1;
		//analytics for level selection panel 
		GameAnalytics.NewDesignEvent("Level Selection");
	}

	public void On_Back_Pressed ()
	{
		// Reopens whichever panel pushed itself before opening this one.
		MenuManager.Instance.menuStack.Pop ().SetActive (true);
		this.gameObject.SetActive (false);
	}

	//play button pressed
	public void OnSelectPress ()
	{
		MenuManager.Instance.loadingScreen.gameObject.SetActive (true);
		MenuManager.Instance._levelSelection_Panel.gameObject.SetActive (false);
		// The interstitial is requested at 0.2 s and the scene loads at 2 s. This gives the
		// loading screen and the ad time to appear first.
		Invoke ("Change_GameScene", 2f);

			Invoke ("ShowAd_Interstitial_MainMenu", 0.2f);

	}

	public void Onclick_Store ()
	{
		//menumanager
		MenuManager.Instance.StorePanel.SetActive (true);

		MenuManager.Instance.menuStack.Push (this.gameObject);
		//set panel false
		this.gameObject.SetActive (false);
	}

	private void Change_GameScene ()
	{
		Debug.Log ("Chgange Scene called");
		SceneManager.LoadScene ("Gameplay");
	}

	public void Change_Levels (bool nextButtonPressed)
	{
		if (nextButtonPressed) {
			int j = 0;
			//set reverse sprites
			for (int i = img_levelsSprites.Length - 1; j < img_levelsSprites.Length; j++, i--) {
				//set sprite
				btn_levelSelection [j].image.sprite = img_levelsSprites [i];
			}
		} else {
			//load every levels
			//sprite change algorithm
			//decrease min range

			minRange = minRange - 20;
			Debug.Log ("MinRange : " + minRange);

			//if min exceeds 1, equal it
			if (minRange < 0) {
				// Each press lowers the range by 20, and any negative result goes back to 1.
				// Example: 1 - 20 = -19 becomes 1.
				minRange = 1;
			}

			//change considering the leve range
			for (int i = 0; i < img_levelsSprites.Length; i++) {
				//set sprite 
				btn_levelSelection [i].image.sprite = img_levelsSprites [i];
			}
		}

	}


	public void Select_Level_Random (int levelNo)
	{
		// Integer Random.Range excludes its upper bound, so an out-of-range input gives a level
		// from 0 to 8.
		if (levelNo >= 0 && levelNo <= 9) {
			//cache this value
			Constants.levelSelected = levelNo;
		} else {
			//cache this value
			Constants.levelSelected = UnityEngine.Random.Range (0, 9);
		}
		Debug.Log ("selected level no : " + Constants.levelSelected);

	}

	public void Check_Level_Locking ()
	{
		//Check level locking : First level is unlocked always
		int i = 1;
		// Button 0 is never changed here. Buttons 1 through LevelsUnlocked are enabled and the
		// rest are disabled. Example: 3 unlocked with 10 buttons enables 1–3 and disables 4–9.
		// LevelsUnlocked must be smaller than the number of buttons.
		int levels_Unlocked = _DataManager.Instance.LevelsUnlocked; 

		Debug.Log ("Checking level unlocking : Total levels unlocked : " + levels_Unlocked);
		for (; i <= levels_Unlocked; i++) {
			btn_levelSelection [i].interactable = true;
		}
		//disable all others

		for (; i < btn_levelSelection.Length; i++) {
			btn_levelSelection [i].interactable = false;
			//show locked
		}
	}

	private void ShowAd_Interstitial_MainMenu ()
	{
		//if ads side load
		if(_DataManager.Instance.ShowAds)
		{
			ConsoliAds.Instance.ShowInterstitial (ConsoliAds.eInterstitialType.SelectionScene);
			Debug.Log ("Showing menu ads");
		}
		
	}
}
