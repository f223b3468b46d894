/*
 * The main window, whose content comes wholly from its XAML.
 */
using System.Windows;

namespace PlaylistCopy.Views
{
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			this.InitializeComponent();
		}
	}
}
