using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary> Interface for ad loaders </summary>
    public interface IAdLoaderClient
    {
        // Ad Loader events

        /// <summary> Raised when a CustomNativeTemplate ad is received. </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary> Raised when an ad request failed. </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary> Loads a new Ad for the associated builder.</summary>
        /// <param name="request">Request.</param>
        void LoadAd(AdRequest request);
    }
}
