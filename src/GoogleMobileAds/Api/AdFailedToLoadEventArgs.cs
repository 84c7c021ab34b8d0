using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///  <para>Event args passed in the adFailedToLoad event.</para>
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        ///   <para>Gets or sets a message describing why the ad failed to load.</para>
        /// </summary>
        public string Message { get; set; }
    }
}
