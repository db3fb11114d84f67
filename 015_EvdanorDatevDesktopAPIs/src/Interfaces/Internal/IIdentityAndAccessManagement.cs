namespace Evdanor.Datev.DesktopAPIs.Interfaces.Internal
{

	/// <summary>
	/// The API to log in and configure users and groups.
	/// </summary>
	internal interface IIdentityAndAccessManagement
	{
		/// <summary>
		/// Gets or sets the settings for the Desktop APIs.
		/// </summary>
		Models.DesktopApiSettings Settings { get; set; }

		/// <summary>
		/// Gets users asynchronously.
		/// </summary>
		/// <returns>An instance of the <see cref="IDatevApiResponse"/> class.</returns>
		Task<IDatevApiResponse> GetUsersAsync();

		/// <summary>
		/// Gets the information of the current user.
		/// </summary>
		/// <returns>An instance of the <see cref="IDatevApiResponse"/> class.</returns>
		Task<IDatevApiResponse> GetUsersMeAsync();

		/// <summary>
		/// Gets groups asynchronously.
		/// </summary>
		/// <returns>An instance of the <see cref="IDatevApiResponse"/> class.</returns>
		Task<IDatevApiResponse> GetGroupsAsync();
	}
}
