using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary> Interface for custom native template client. </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary> Returns the template id. </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary> Returns the image in byte array format of a given key. </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary> Returns a list of available asset names for this ad. </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary> Returns the text value of a given key. </summary>
        /// <returns>The asset.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary> Perform a click on the asset defined by assetName. </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary> Records a user impression on the ad. </summary>
        void RecordImpression();
    }
}
