/*
 * Backs the main window. The user picks a playlist file whose extension an importer supports,
 * picks a destination folder, and chooses a copy mode and an overwrite option. Starting a copy
 * first checks that the playlist file exists. It then runs the work inside the dialog service's
 * progress dialog, building a PlaylistCopyEngine from the current settings and a BufferedLogger.
 * Any exception is logged and makes the result an error status; either way the summary window then
 * opens on the UI dispatcher with the buffered log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CuttingEdge.Conditions;
using PlaylistCopy.Common;
using PlaylistCopy.Contract;
using PlaylistCopy.Extensions;
using PlaylistCopy.Helpers;
using PlaylistCopy.Logging;
using PlaylistCopy.Localization;
using PlaylistCopy.Properties;
using PlaylistCopy.Services;
using PlaylistCopy.Services.Impl;

namespace PlaylistCopy.ViewModels.Impl
{
    /// <summary>
	/// Viewmodel for the main window view
	/// </summary>
	internal class MainWindowVm : IMainWindowVm, INotifyPropertyChanged
	{
		private readonly IDialogService dialogService;
		private readonly IPlaylistService playlistService;
		private readonly INotificationService notificationService;
		private readonly IWindowFactory windowFactory;
		private readonly ILogger logger;
		private readonly IFileService fileService;
		private readonly IDirectoryService directoryService;

		private Localizer t;
		private string playlistPath;
		private string destinationPath;
		private IEnumerable<CopyMode> availableCopyModes;
		private CopyMode copyMode;
		private string rootPath;
		private bool overwriteFiles;

		public MainWindowVm(IDialogService dialogService, IPlaylistService playlistService, ILogger logger,
			INotificationService notificationService, IWindowFactory windowFactory,
			IFileService fileService, IDirectoryService directoryService)
		{
			this.dialogService = dialogService;
			this.playlistService = playlistService;
			this.logger = logger;
			this.notificationService = notificationService;
			this.windowFactory = windowFactory;
			this.fileService = fileService;
			this.directoryService = directoryService;

			// Every CopyMode value is offered. A value not handled by the switches below shows the
			// NoDescription text and reaches the engine with no mode option set.
			this.AvailableCopyModes = Enum.GetValues(typeof(CopyMode)).OfType<CopyMode>().ToArray();
			this.t = NullLocalizer.Instance;
		}

		public Localizer T
		{
			get { return this.t; }
			set
			{
				if (this.t == value)
				{
					return;
				}

				this.t = value;
				
				// Commands are created anew on every get, so raising change for them makes
				// bindings fetch new instances after the localizer changes.
				this.OnPropertyChanged("OpenPlaylistCommand");
				this.OnPropertyChanged("CopyPlaylistCommand");

				this.OnPropertyChanged();
			}
		}

		public string PlaylistPath
		{
			get { return this.playlistPath; }
			set
			{
				// The comparison is ordinal, so a change of letter case alone still counts as a
				// new path.
				if (String.Equals(this.playlistPath, value, StringComparison.Ordinal))
				{
					return;
				}

				this.playlistPath = value;
				
				this.OnPropertyChanged("CanStart");
				this.OnPropertyChanged("CopyPlaylistCommand");

				this.OnPropertyChanged();
			}
		}

		public string DestinationPath
		{
			get { return this.destinationPath; }
			set
			{
				if (string.Equals(this.destinationPath, value, StringComparison.Ordinal))
				{
					return;
				}

				this.destinationPath = value;
				
				this.OnPropertyChanged("CanStart");

				this.OnPropertyChanged();
			}
		}

		public IEnumerable<CopyMode> AvailableCopyModes
		{
			get
			{
				return this.availableCopyModes;
			}

			private set
			{
				if (this.availableCopyModes == value)
				{
					return;
				}

				this.availableCopyModes = value;

				this.OnPropertyChanged();
			}
		}

		public CopyMode CopyMode
		{
			get { return this.copyMode; }
			set
			{
				if (this.copyMode == value)
				{
					return;
				}

				this.copyMode = value;

				this.OnPropertyChanged("ModeDescription");

				this.OnPropertyChanged();
			}
		}

		public string RootPath
		{
			get { return this.rootPath; }
			set
			{
				if (string.Equals(this.rootPath, value, StringComparison.Ordinal))
				{
					return;
				}

				this.rootPath = value;

				this.OnPropertyChanged();
			}
		}

		public string ModeDescription
		{
			get
			{
				// Mode descriptions come from the resource file, not from the localizer T.
				switch (this.CopyMode)
				{
					case CopyMode.Direct:
						return Resources.DirectDescription;

					case CopyMode.PreserveStrcture:
						return Resources.PreserveDescription;

					case CopyMode.TryPreserveStructure:
						return Resources.TryPreserveDescription;

					default:
						return Resources.NoDescription;
				}
			}
		}

		public bool CanStart
		{
			// True only when both paths hold non-whitespace text; whether the playlist file exists
			// is checked only when the copy starts.
			get { return !string.IsNullOrWhiteSpace(this.PlaylistPath) && !string.IsNullOrWhiteSpace(this.DestinationPath); }
		}

		public bool OverwriteFiles
		{
			get { return this.overwriteFiles; }
			set
			{
				if (this.overwriteFiles == value)
				{
					return;
				}

				this.overwriteFiles = value;

				this.OnPropertyChanged();
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;


		public ICommand OpenDestinationPathCommand
		{
			get { return new DelegateCommand(this.OpenDestinationFolder); }
		}

		public ICommand OpenPlaylistCommand
		{
			get { return new DelegateCommand(this.OpenPlaylist); }
		}

		public ICommand CopyPlaylistCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					// If the playlist file is missing, an error dialog is shown and the copy never
					// starts.
					if (!this.CheckBeforeStart())
					{
						return;
					}
					
					this.dialogService.ProgressDialog(this.CopyPlaylistWork);
				});
			}
		}

		public ICommand OpenPreserveRootPath
		{
			get
			{
				return new DelegateCommand(() =>
				{
					var path = this.dialogService.OpenFolder();
					// A cancelled or blank selection keeps the previous root path.
					if (!string.IsNullOrWhiteSpace(path))
					{
						this.RootPath = path;
					}
				});
			}
		}

		public ICommand AboutCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					// Shows the about window modally, owned by the window found through this view
					// model's registered view; it throws if no registered view has this view model
					// as its DataContext.
					this.windowFactory.CreateAboutWindow(this).ShowDialog();
				});
			}
		}


		private void CopyPlaylistWork(IWorkArguments workArguments)
		{
			// This is null when no importer handles the extension, and it is passed to the engine
			// as it is.
			var playlistImpl = this.playlistService.GetPlaylistForFilePath(this.PlaylistPath);
			var eventLogger = new BufferedLogger();

			var engine = new PlaylistCopyEngine(options =>
			{
				options
					.WithPlaylist(playlistImpl)
					.WithPlaylistFile(PlaylistPath)
					.WithOutputDirectory(DestinationPath)
					.WithCopyService(new FileService())
					.WithWorkArguments(workArguments)
					.WithLogger(eventLogger)
					.WithDirectoryService(this.directoryService)
					.WithLocalizer(this.T)
					.WithOverwriteFiles(this.OverwriteFiles);

				switch (this.CopyMode)
				{
					case CopyMode.Direct:
						options.DirectCopy();
						break;

					case CopyMode.TryPreserveStructure:
						options.TryPreserveStructure();
						break;

					case CopyMode.PreserveStrcture:
						options.PreserveStructure(this.RootPath);
						break;
				}
			});

			var succesfull = true;

			try
			{
				// Exceptions are written both to the buffered log shown in the summary and to the
				// application logger.
				engine.Copy();
			}
			catch (Exception e)
			{
				eventLogger.Error(this.T("UnexpectedError", e.Message));
				logger.ErrorException(e, "Error while copying files.");
				succesfull = false;
			}

			// The work delegate may run off the UI thread inside the progress dialog, so the
			// summary window is created through the dispatcher.
			DispatcherHelper.SafeDispatch(() =>
			{
				var window = this.windowFactory.CreateSummaryWindow(this);
				window.Logs(eventLogger);
				window.Status(succesfull ? SummaryStatus.Successfull : SummaryStatus.Error);
				window.ShowDialog();
			});
		}

		private bool CheckBeforeStart()
		{
			if (this.fileService.Exists(this.PlaylistPath))
			{
				return true;
			}

			this.notificationService.Error(this.T("PlaylistFileDoesntExist"));

			return false;
		}

		private void OpenDestinationFolder()
		{
			var destinationPath = this.dialogService.OpenFolder();
			// Only a null result is ignored here, unlike the root path, which also ignores an
			// empty or whitespace result.
			if (destinationPath != null)
			{
				this.DestinationPath = destinationPath;
			}
		}

		private void OpenPlaylist()
		{
			var availableExtensions = this.playlistService.GetAllExtensions().SafeEvaluate();
			var file = this.dialogService.OpenSingleFile(null, availableExtensions.ToDialogFilterExpression());

			if (string.IsNullOrWhiteSpace(file))
			{
				return;
			}

			// Checks the chosen file against the same extension list used for the dialog filter; a
			// file outside that list is refused with an error, and PlaylistPath stays unchanged.
			if (!this.CheckExtensions(file, availableExtensions))
			{
				this.notificationService.Error(this.T("FileTypeNotSupported"));
				return;
			}
			
			this.PlaylistPath = file;
		}

		private bool CheckExtensions(string file, IEnumerable<string> availableExtensions)
		{
			Condition.Requires(file, "file").IsNotNullOrWhiteSpace();
			Condition.Requires(availableExtensions, "availableExtensions").IsNotNull();

			var checkExtensions = availableExtensions.SafeEvaluate();

			// With no importers available, every file is refused.
			if (!checkExtensions.Any())
			{
				return false;
			}

			// FileExtension keeps the dot, and the plug-ins' extensions have none.
			var extension = this.fileService.FileExtension(file).TrimStart('.');

			return checkExtensions.Contains(extension);
		}


		/// <summary>
		/// CallerMemberName fills in the calling property's name, so setters call this with no
		/// argument for themselves and pass names only for the properties that depend on them.
		/// </summary>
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
