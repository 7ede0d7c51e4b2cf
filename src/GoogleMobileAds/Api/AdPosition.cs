namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Where on the screen a banner ad is placed.
    /// </summary>
    public enum AdPosition
    {
        // Banner ad placement constants
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
