/*
 * Fills the summary window's viewmodel with log entries and a status, then shows the window
 * modally. The window's DataContext must already be an ISummaryWindowVm when Logs or Status is
 * called.
 */
using System.Collections.ObjectModel;
using System.Windows;
using PlaylistCopy.Logging;
using PlaylistCopy.ViewModels;

namespace PlaylistCopy.Helpers.Windows.Implementations
{
	/// <summary>
	/// Hands the entries and the status to the summary window's viewmodel.
	/// </summary>
	internal class SummaryWindowOptions : ISummaryWindowOptions
	{
		private readonly Window window;

		public SummaryWindowOptions(Window window)
		{
			this.window = window;
		}

		/// <summary>
		/// A null DataContext makes the setters below throw NullReferenceException, and a
		/// DataContext of another type makes the cast throw InvalidCastException.
		/// </summary>
		private ISummaryWindowVm ViewModel
		{
			get { return (ISummaryWindowVm)this.window.DataContext; }
		}

		public void Logs(BufferedLogger logger)
		{
			// The entries are copied when this is called, so later messages don't reach the
			// window.
			this.ViewModel.Logs = new ObservableCollection<BufferedLogger.BufferedLoggerEntry>(logger.Entries);
		}

		public void Status(SummaryStatus status)
		{
			this.ViewModel.Status = status;
		}

		public void ShowDialog()
		{
			this.window.ShowDialog();
		}
	}
}
