namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum that holds gender values.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// For unknown gender.
        /// </summary>
        Unknown,
        /// <summary>
        /// For male gender.
        /// </summary>
        Male,
        /// <summary>
        /// For female gender.
        /// </summary>
        Female
    }
}
