/*
 * Unknown comes first, so it is the enum's default value of zero.
 */
namespace GoogleMobileAds.Api
{
    /// <summary> Enum specifying the gender of the user. </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
