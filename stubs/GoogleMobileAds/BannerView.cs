// Stand-in for the Google Mobile Ads plugin (an ad service, not rebuilt here): a banner that prints
// when it is shown or hidden, only on a change.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		AdRequest request;
		bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) { this.request = request; }

		public void Show()
		{
			if (!shown && request != null)
			{
				shown = true;
				Debug.Log("Banner " + adUnitId + " shown at the " + position);
			}
		}

		public void Hide()
		{
			if (shown)
			{
				shown = false;
				Debug.Log("Banner " + adUnitId + " hidden");
			}
		}
	}
}
