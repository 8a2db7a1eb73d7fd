namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerator for gender.
    /// </summary>
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

    /// <summary>
    /// Enumerator for position of ad banner.
    /// </summary>
	public enum AdPosition
	{
        /// <summary>
        /// Screen anchor for a banner. Corner values pin it to that corner.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
	    TopRight,
        BottomLeft,
        BottomRight
	}
}
