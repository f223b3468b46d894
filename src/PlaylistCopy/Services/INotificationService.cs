namespace PlaylistCopy.Services
{
	/// <summary>
	/// Presents notifications to the user.
	/// </summary>
	public interface INotificationService
	{
		void Error(string message);

		void Info(string message, string title);
	}
}
