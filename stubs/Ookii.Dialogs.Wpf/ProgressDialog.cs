// Stand-in for the Ookii.Dialogs.Wpf package, which the package registry does not serve.
// Holds only the members of its progress dialog that PlaylistCopy calls.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Ookii.Dialogs.Wpf
{
	/// <summary>
	/// A small modal window that runs DoWork on a background worker, shows the reported progress,
	/// offers Cancel and closes when the work ends.
	/// </summary>
	public class ProgressDialog
	{
		private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

		public event DoWorkEventHandler DoWork
		{
			add { this.worker.DoWork += value; }
			remove { this.worker.DoWork -= value; }
		}

		public bool ShowTimeRemaining { get; set; }

		public string WindowTitle { get; set; }

		public string Description { get; set; }

		public bool CancellationPending
		{
			get { return this.worker.CancellationPending; }
		}

		public void ReportProgress(int percent, string text, string description)
		{
			this.worker.ReportProgress(percent, new[] { text, description });
		}

		public void ShowDialog()
		{
			var text = new TextBlock { Text = this.Description };
			var bar = new ProgressBar { Height = 18, Margin = new Thickness(0, 8, 0, 8) };
			var detail = new TextBlock();
			var cancel = new Button { Content = "Cancel", Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
			var panel = new StackPanel { Margin = new Thickness(12) };
			panel.Children.Add(text);
			panel.Children.Add(bar);
			panel.Children.Add(detail);
			panel.Children.Add(cancel);

			var window = new Window
			{
				Title = this.WindowTitle,
				Content = panel,
				Width = 420,
				SizeToContent = SizeToContent.Height,
				ResizeMode = ResizeMode.NoResize,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				Owner = Application.Current == null ? null : Application.Current.MainWindow
			};

			cancel.Click += (s, e) => this.worker.CancelAsync();
			this.worker.ProgressChanged += (s, e) =>
			{
				var texts = (string[])e.UserState;
				bar.Value = e.ProgressPercentage;
				text.Text = texts[0];
				detail.Text = texts[1];
			};
			this.worker.RunWorkerCompleted += (s, e) => window.Close();
			window.Loaded += (s, e) => this.worker.RunWorkerAsync();
			window.ShowDialog();
		}
	}
}
