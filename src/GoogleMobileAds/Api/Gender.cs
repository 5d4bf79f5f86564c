namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unknown. Default.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user's gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user's gender is female.
        /// </summary>
        Female
    }
}
