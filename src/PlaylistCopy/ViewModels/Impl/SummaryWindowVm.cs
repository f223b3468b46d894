/*
 * Holds the outcome of a copy run for the summary window: a status, the buffered log entries, and
 * a close handler supplied by the window factory. SaveAs asks for a .txt path and writes a dated
 * header line, a blank line, then one "type: message" line per entry, with localized type names.
 * Success or failure of the export is reported through notification dialogs, and failures are also
 * written to the application logger.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using PlaylistCopy.Common;
using PlaylistCopy.Contract;
using PlaylistCopy.Localization;
using PlaylistCopy.Logging;
using PlaylistCopy.Services;

namespace PlaylistCopy.ViewModels.Impl
{
	/// <summary>
	/// Viewmodel for the summary window view.
	/// </summary>
	public class SummaryWindowVm : ISummaryWindowVm, INotifyPropertyChanged
	{
		private readonly IDialogService dialogService;
		private readonly INotificationService notificationService;
		private readonly IDateTimeProvider dateTimeProvider;
		private readonly IFileService fileService;
		private readonly ILogger logger;

		private Localizer t;
		private SummaryStatus status;
		private ObservableCollection<BufferedLogger.BufferedLoggerEntry> logs;
		private EventHandler closeRequest;

		public SummaryWindowVm(IDialogService dialogService, ILogger logger, 
			INotificationService notificationService, IDateTimeProvider dateTimeProvider, IFileService fileService)
		{
			this.dialogService = dialogService;
			this.logger = logger;
			this.notificationService = notificationService;
			this.dateTimeProvider = dateTimeProvider;
			this.fileService = fileService;

			this.t = NullLocalizer.Instance;
		}

		public Localizer T
		{
			get { return t; }
			set
			{
				if (this.t == value)
				{
					return;
				}

				this.t = value;

				// SaveAs is raised again so that bindings pick up a fresh command instance.
				this.OnPropertyChanged("SaveAs");

				this.OnPropertyChanged();
			}
		}

		public SummaryStatus Status
		{
			get { return this.status; }
			set
			{
				if (this.status == value)
				{
					return;
				}

				this.status = value;

				this.OnPropertyChanged();
			}
		}

		public ICommand Close
		{
			// The window factory sets CloseRequest when it creates the window; this command
			// invokes it directly.
			get { return new DelegateCommand(() => this.CloseRequest(this, EventArgs.Empty)); }
		}

		public ICommand SaveAs
		{
			get { return new DelegateCommand(() => this.ExportLog()); }
		}
		
		public ObservableCollection<BufferedLogger.BufferedLoggerEntry> Logs
		{
			get { return this.logs; }
			set
			{
				if (this.logs == value)
				{
					return;
				}

				this.logs = value;

				this.OnPropertyChanged("SaveAs");
				this.OnPropertyChanged();
			}
		}
		
		public EventHandler CloseRequest
		{
			get { return this.closeRequest; }
			set
			{
				if (this.closeRequest == value)
				{
					return;
				}

				this.closeRequest = value;

				this.OnPropertyChanged("Close");
				this.OnPropertyChanged();
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void ExportLog()
		{
			// The dialog's result is passed straight to WriteFile, and any exception that raises
			// is handled by the catch below.
			var path = this.dialogService.SaveSingleFile(null, "Text file|*.txt");

			try
			{
				using (var writer = this.fileService.WriteFile(path, FileMode.Create))
				{
					// The "D" format gives the current culture's long date pattern.
					writer.WriteLine(this.T("LogFileHeader", this.dateTimeProvider.Now.ToString("D")));
					writer.WriteLine();

					// Logs is not null-checked, so a null collection throws inside the try and is
					// reported as a save failure.
					foreach (var log in this.Logs)
					{
						string type;

						switch (log.Type)
						{
							case BufferedLogType.Error:
								type = this.T("Error");
								break;

							case BufferedLogType.Info:
								type = this.T("Info");
								break;

							case BufferedLogType.Warning:
								type = this.T("Warning");
								break;

							default:
								// An unknown entry type stops the export and is reported as a save
								// failure.
								throw new NotSupportedException();
						}
						writer.WriteLine("{0}: {1}", type, log.Message);
					}
				}

				// Success is reported only after the using block has disposed the writer.
				this.notificationService.Info(this.T("LogSavesSuccessfully"), this.T("OperationCompleted"));
			}
			catch (Exception e)
			{
				this.logger.ErrorException(e, "Unhandled exception while saving logs.");
				this.notificationService.Error(this.T("UnhandledExceptionWhileSavingLog"));
			}
		}

		public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
