using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins and the energy. Energy is kept in PlayerPrefs "Energy" and starts full.
/// </summary>
public class TopPanel_ViewPresenter : MonoBehaviour
{
	public GameObject backButton;
	public Text text_coins;
	public Text text_energy;
	public int maxEnergy = 5;

	void OnEnable ()
	{
		Update_Top_Panel ();
	}

	public void Update_Top_Panel ()
	{
		text_coins.text = _DataManager.Instance.Coins.ToString ();
		text_energy.text = PlayerPrefs.GetInt ("Energy", maxEnergy) + " / " + maxEnergy;
	}

	public void Consume_Energy ()
	{
		int energy = PlayerPrefs.GetInt ("Energy", maxEnergy);
		if (energy > 0)
		{
			PlayerPrefs.SetInt ("Energy", energy - 1);
		}
		Update_Top_Panel ();
	}
}
