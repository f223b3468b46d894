/*
 * Wraps a WPF Window so callers can show it modally through the IAboutWindowOptions interface.
 */
using System.Windows;
using PlaylistCopy.Helpers.Windows;

namespace PlaylistCopy.Helpers.Windows.Implementations
{
    internal class AboutWindowOptions : IAboutWindowOptions
    {
        private readonly Window window;

        public AboutWindowOptions(Window window)
        {
            this.window = window;
        }

        public void ShowDialog()
        {
            this.window.ShowDialog();
        }
    }
}
