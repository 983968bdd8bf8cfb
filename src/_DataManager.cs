/*
 * A lazily created singleton whose properties read and write PlayerPrefs, defaulting to 0, so
 * every read shows the last write. Each gun's unlock is a separate key, found by gun id.
 */
using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public class _DataManager
{
	static _DataManager _instance;
	public static _DataManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new _DataManager ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Gun ids 0 to 3 index these keys; any other id throws IndexOutOfRangeException.
	/// </summary>
	static readonly string[] gunKeys = { Constants.gun0, Constants.gun1, Constants.gun2, Constants.gun3 };

	public int Coins
	{
		get { return PlayerPrefs.GetInt (Constants.totalCoins, 0); }
		set { PlayerPrefs.SetInt (Constants.totalCoins, value); }
	}

	public int LevelsUnlocked
	{
		// Read-only here: nothing in this class writes this key.
		get { return PlayerPrefs.GetInt (Constants.lastLevelUnlock, 0); }
	}

	public int Grenade
	{
		get { return PlayerPrefs.GetInt ("Grenade", 0); }
		set { PlayerPrefs.SetInt ("Grenade", value); }
	}

	public int Gun_Selected
	{
		get { return PlayerPrefs.GetInt ("Gun_Selected", 0); }
		set { PlayerPrefs.SetInt ("Gun_Selected", value); }
	}

	public int CurrentLevelNo
	{
		get { return PlayerPrefs.GetInt ("CurrentLevelNo", 0); }
		set { PlayerPrefs.SetInt ("CurrentLevelNo", value); }
	}

	/// <summary>
	/// The same "RemoveAds" flag that AdsUtility keeps, so removing ads here stops its ads too.
	/// </summary>
	public bool ShowAds
	{
		get { return !AdsUtility.areAdsRemoved (); }
		set
		{
			// Setting true does nothing, so ads cannot be turned back on through this property.
			if (!value)
			{
				AdsUtility.removeAds ();
			}
		}
	}

	public void Unlock_Gun (int id)
	{
		PlayerPrefs.SetInt (gunKeys [id], 1);
	}

	public bool Is_Gun_Unlocked (int id)
	{
		return PlayerPrefs.GetInt (gunKeys [id], 0) == 1;
	}
}
