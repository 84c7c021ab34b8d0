using GoogleMobileAds.Api;

/// <summary>
/// The one ad banner of the game, at the bottom of the screen, loaded on first use.
/// </summary>
public class Banner
{
	public const string AD_UNIT_ID = "banner";

	private static BannerView bannerView;

	private static BannerView getBanner()
	{
		if (bannerView == null)
		{
			bannerView = new BannerView(AD_UNIT_ID, AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest.Builder().Build());
		}
		return bannerView;
	}

	public static void showBanner()
	{
		getBanner().Show();
	}

	public static void hideBanner()
	{
		getBanner().Hide();
	}
}
