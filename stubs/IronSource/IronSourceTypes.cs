// Stand-in for the IronSource SDK's config and data types (not IronSource's code): IronSourceConfig, IronSourceAdUnits, banner size and position, error, placement.
public class IronSourceConfig
{
	public static IronSourceConfig Instance { get; } = new IronSourceConfig();

	public void setClientSideCallbacks(bool i_Enabled) { }
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
	public const string OFFERWALL = "offerwall";
	public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition
{
	BOTTOM
}

/// <summary>
/// The test-mode network never fails, so no error is ever made.
/// </summary>
public class IronSourceError
{
}

public class IronSourcePlacement
{
	private readonly string m_Name;

	public IronSourcePlacement(string i_Name) { m_Name = i_Name; }

	public string getPlacementName() { return m_Name; }
}
