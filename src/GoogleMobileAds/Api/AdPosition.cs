/*
 * Declaration order sets the underlying values, with Top as 0 and Center as 6.
 */
namespace GoogleMobileAds.Api
{
    /// <summary> Enum specifying the location on the screen where an ad is placed. </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
