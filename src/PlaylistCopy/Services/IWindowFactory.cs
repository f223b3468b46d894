using System.Windows;
using PlaylistCopy.Helpers.Windows;

namespace PlaylistCopy.Services
{
	/// <summary>
	/// Creates the program's windows, owned by the window of a registered view.
	/// </summary>
	public interface IWindowFactory
	{
		void Register(FrameworkElement view);

		void Unregister(FrameworkElement view);

		ISummaryWindowOptions CreateSummaryWindow(object ownerViewModel);

		IAboutWindowOptions CreateAboutWindow(object ownerViewModel);
	}
}
