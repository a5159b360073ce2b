using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    using System;

    /// <summary>
    /// AdLoader client interface.
    /// </summary>
    public interface IAdLoaderClient
    {
        // client events
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// LoadAd returns void; subscribe here and to OnAdFailedToLoad before loading to get
        /// results.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // client methods
        void LoadAd(AdRequest request);
    }
}
