/*
 * Loads the about window's XAML, then writes the assembly version into VersionText, which exists
 * only after InitializeComponent.
 */
using System.Reflection;
using System.Windows;

namespace PlaylistCopy.Views
{
	public partial class AboutWindow : Window
	{
		public AboutWindow()
		{
			this.InitializeComponent();
			this.VersionText.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
		}
	}
}
