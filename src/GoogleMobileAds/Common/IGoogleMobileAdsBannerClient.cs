namespace GoogleMobileAds.Common
{
    using UnityEngine;
    using GoogleMobileAds.Api;    
    /// <summary>
    /// Operations a banner ad client supplies. The view is created with an ad unit ID, size and
    /// screen position, then loaded, shown or hidden.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a bannerview
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad for the current banner client
        /// </summary>
        void LoadAd(AdRequest request);
        /// <summary>
        /// Shows the banner view
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view, freeing all resources.
        /// </summary>
        void DestroyBannerView();
    }
}
