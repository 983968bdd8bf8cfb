/// <summary>
/// The two sides a big banner can take: left or right.
/// </summary>
public enum BigBannerPosition
{
	Left,
	Right
}
