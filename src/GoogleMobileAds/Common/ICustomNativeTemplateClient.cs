using System.Collections.Generic;

namespace GoogleMobileAds.Common {
    /// <summary>
    /// Custom native template ad client interface.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template id.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image as a byte array associated with this key.
        /// </summary>
        /// <returns>The image associated with this key.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text associated with this key.
        /// </summary>
        /// <returns>The text associated with this key.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs a click for this asset.
        /// </summary>
        /// <param name="assetName">The name of the asset.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression.
        /// </summary>
        void RecordImpression();
    }
}
