/// <summary>
/// Told by AdsUtility when a rewarded video it showed has completed.
/// </summary>
public interface RewardedVideoListenrer
{
	void RewardedVideoComplete ();
}
