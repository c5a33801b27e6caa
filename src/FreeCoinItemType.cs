/// <summary>
/// Indexes GameController's honorableUrls and honorableRewards; each member needs entries in both.
/// </summary>
public enum FreeCoinItemType {
	FollowInstagram,
}
