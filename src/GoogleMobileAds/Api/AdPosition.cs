namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Represents locations used to render a banner view.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Render at the top of the screen.
		/// </summary>
		Top = 0,

		/// <summary>
		/// Render at the bottom of the screen.
		/// </summary>
		Bottom,

		/// <summary>
		/// Render in the top left corner of the screen.
		/// </summary>
		TopLeft,

		/// <summary>
		/// Render in the top right corner of the screen.
		/// </summary>
		TopRight,

		/// <summary>
		/// Render in the bottom left corner of the screen.
		/// </summary>
		BottomLeft,

		/// <summary>
		/// Render in the bottom right corner of the screen.
		/// </summary>
		BottomRight
	};
}
