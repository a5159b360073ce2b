namespace GoogleMobileAds.Api {
    /// <summary>
    /// The user's gender as it's defined by Google Mobile Ads SDK.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is not known.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The user's gender is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The user's gender is female.
        /// </summary>
        Female = 2,
    }
}
