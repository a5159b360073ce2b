namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents ad native ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Sole member, implicitly 0, so default(NativeAdType) is CustomTemplate.
        /// </summary>
        CustomTemplate
    }
}
