/*
 * CustomTemplate is the only member, so it is also the default.
 */
namespace GoogleMobileAds.Api
{
    /// <summary> Enum for native ad type. </summary>
    public enum NativeAdType
    {
        CustomTemplate
    }
}
