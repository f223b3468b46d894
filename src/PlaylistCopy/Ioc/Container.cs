/*
 * Wires the program's services by hand. The constructor builds each service once. Resolve then
 * hands out either the shared window factory or a new viewmodel built on those shared services.
 * Every viewmodel and the plug-ins share one file logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PlaylistCopy.Components;
using PlaylistCopy.Localization;
using PlaylistCopy.Logging;
using PlaylistCopy.Services;
using PlaylistCopy.Services.Impl;
using PlaylistCopy.ViewModels;
using PlaylistCopy.ViewModels.Impl;

namespace PlaylistCopy.Ioc
{
	/// <summary>
	/// Creates the services once and the viewmodels anew on each Resolve.
	/// </summary>
	internal class Container
	{
		private readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

		public Container()
		{
			var localizer = ResourceLocalizer.Instance;
			// The log file is PlaylistCopy\PlaylistCopy.log under the user's local application
			// data folder. FileLogger creates the folder on each write.
			var logger = new FileLogger(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlaylistCopy", "PlaylistCopy.log"));
			var windowFactory = new WindowFactory();
			var dialogService = new DialogService();
			var notificationService = new NotificationService { T = localizer };
			var fileService = new FileService();
			var directoryService = new DirectoryService();
			// This logger is also the one exported to the plug-ins under the name "Logger".
			var playlistService = new PlaylistService(new PlaylistImporter(logger), fileService);
			var dateTimeProvider = new DateTimeProvider();

			this.factories[typeof(IWindowFactory)] = () => windowFactory;
			this.factories[typeof(IMainWindowVm)] = () => new MainWindowVm(dialogService, playlistService, logger,
				notificationService, windowFactory, fileService, directoryService) { T = localizer };
			this.factories[typeof(ISummaryWindowVm)] = () => new SummaryWindowVm(dialogService, logger,
				notificationService, dateTimeProvider, fileService) { T = localizer };
			this.factories[typeof(IAboutWindowVm)] = () => new AboutWindowVm();
		}

		public T Resolve<T>()
		{
			// Only the four registered types resolve, and any other type throws
			// KeyNotFoundException.
			return (T)this.factories[typeof(T)]();
		}
	}
}
