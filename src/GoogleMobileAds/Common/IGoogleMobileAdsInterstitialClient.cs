namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Operations an interstitial ad client supplies. IsLoaded lets callers check for a loaded ad
    /// before showing it.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates a interstitial view
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an ad for the current interstitial client
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Checks if the interstitial ad is loaded
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial view
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial, freeing all resources.
        /// </summary>
        void DestroyInterstitial();
    }
}
