using System.Windows;

namespace PlaylistCopy
{
	/// <summary>
	/// The program's entry: holds the viewmodel locator and opens the main window.
	/// </summary>
	public partial class App : Application
	{
	}
}
