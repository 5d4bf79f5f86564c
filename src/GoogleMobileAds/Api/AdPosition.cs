namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum that defines where an AdView banner is positioned on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// AdView appears at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// AdView appears at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// AdView appears in the top-left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// AdView appears in the top-right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// AdView appears in the bottom-left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// AdView appears in the bottom-right corner of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// AdView appears in the center of the screen.
        /// </summary>
        Center,
    }
}
