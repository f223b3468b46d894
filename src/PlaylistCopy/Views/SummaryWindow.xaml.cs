/*
 * The summary window, whose content comes wholly from its XAML.
 */
using System.Windows;

namespace PlaylistCopy.Views
{
	public partial class SummaryWindow : Window
	{
		public SummaryWindow()
		{
			this.InitializeComponent();
		}
	}
}
