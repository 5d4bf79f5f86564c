namespace GoogleMobileAds.Api
{
    /// <summary>
    /// CustomTemplate is the only value and is marked iOS only.
    /// </summary>
    public enum NativeAdType
    {
        /// This native ad is a custom ad type.
        /// [iOS only]
        CustomTemplate
    }
}
