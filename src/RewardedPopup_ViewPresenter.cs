using UnityEngine;

/// <summary>
/// The popup that offers a rewarded video. The reward given is the one in AdsUtility.rewardType,
/// set by whichever menu opened the popup.
/// </summary>
public class RewardedPopup_ViewPresenter : MonoBehaviour, RewardedVideoListenrer
{
	public int freeCoins = 100;

	public void OnClick_Watch ()
	{
		AdsUtility.showRewardedVideo (this);
	}

	public void RewardedVideoComplete ()
	{
		if (AdsUtility.rewardType == AdsUtility.eRewardedVideoRewardType.Free_Coins)
		{
			_DataManager.Instance.Coins += freeCoins;
			MenuManager.Instance.TopPanel.Update_Top_Panel ();
		}
		else if (AdsUtility.rewardType == AdsUtility.eRewardedVideoRewardType.Give_grenade)
		{
			MenuManager.Instance.GunSelectionPanel.grenadePanel.Give_1_Grenade ();
		}
		this.gameObject.SetActive (false);
	}
}
