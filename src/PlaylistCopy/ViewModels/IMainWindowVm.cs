namespace PlaylistCopy.ViewModels
{
	/// <summary>
	/// Viewmodel for the main window view; the view binds to its members.
	/// </summary>
	public interface IMainWindowVm
	{
	}
}
