/*
 * Contract for a platform client that initializes the ads service with an app ID and receives the
 * app's audio volume and mute state.
 */
namespace GoogleMobileAds.Common
{
    /// <summary> Interface for IMobileAdsClient. </summary>
    public interface IMobileAdsClient
    {
        /// <summary> Initializes the mobile ads service. </summary>
        /// <param name="appId">The AdMob App ID.</param>
         void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
    }
}
