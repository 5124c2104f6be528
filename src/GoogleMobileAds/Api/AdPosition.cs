namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum containing the possible positions for an ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position for an ad anchored at the top of the screen.
        /// </summary>
        Top,
        /// <summary>
        /// Position for an ad anchored at the bottom of the screen.
        /// </summary>
        Bottom,
        /// <summary>
        /// Position for an ad anchored in the top-left of the screen.
        /// </summary>
        TopLeft,
        /// <summary>
        /// Position for an ad anchored at the top-right of the screen.
        /// </summary>
        TopRight,
        /// <summary>
        /// Position for an ad anchored at the bottom-left of the screen.
        /// </summary>
        BottomLeft,
        /// <summary>
        /// Position for an ad anchored at the bottom-right of the screen.
        /// </summary>
        BottomRight
    }
}
