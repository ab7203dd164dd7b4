namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Specifies an AdMob user's gender.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// The user's gender is unknown.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// The user is a male.
		/// </summary>
		Male,

		/// <summary>
		/// The user is a female.
		/// </summary>
		Female
	};
}
