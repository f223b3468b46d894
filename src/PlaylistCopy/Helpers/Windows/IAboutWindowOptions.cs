/*
 * Shows the about window modally through its ShowDialog method.
 */
namespace PlaylistCopy.Helpers.Windows
{
	public interface IAboutWindowOptions
	{
		void ShowDialog();
	}
}
