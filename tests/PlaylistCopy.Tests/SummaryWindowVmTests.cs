/*
 * Tests SummaryWindowVm's SaveAs command. The constructor seeds three log entries in error, info,
 * warning order and wires the view model to a dialog fake that returns a preset path, a
 * notification fake and a clock fixed to one day. Each test runs SaveAs and checks the written
 * file or the notifications raised.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using PlaylistCopy.Localization;
using PlaylistCopy.Logging;
using PlaylistCopy.Services;
using PlaylistCopy.Services.Impl;
using PlaylistCopy.ViewModels.Impl;
using Xunit;

namespace PlaylistCopy.Tests
{
	public class SummaryWindowVmTests : IDisposable
	{
		private readonly TempFolder folder = new TempFolder();
		private readonly FakeDialogService dialogs = new FakeDialogService();
		private readonly FakeNotificationService notifications = new FakeNotificationService();
		private readonly SummaryWindowVm viewModel;

		public SummaryWindowVmTests()
		{
			var log = new BufferedLogger();
			log.Error("Broken.");
			log.Info("Copied.");
			log.Warning("Skipped.");

			// The view model's own logger is a separate empty one; the saved lines come from Logs.
			this.viewModel = new SummaryWindowVm(this.dialogs, new BufferedLogger(), this.notifications, new FixedClock(), new FileService())
			{
				T = ResourceLocalizer.Instance,
				Logs = new ObservableCollection<BufferedLogger.BufferedLoggerEntry>(log.Entries)
			};
		}

		[Fact]
		public void SaveAs_WritesTheHeaderAndOneLineAnEntry()
		{
			this.dialogs.Path = Path.Combine(this.folder.Root, "log.txt");

			this.viewModel.SaveAs.Execute(null);

			// The header uses the fixed day in long date format "D" under the current culture,
			// then a blank line. Entries keep their order as "Type: Message".
			var expected = new[] { "PlaylistCopy log of " + new DateTime(2026, 3, 14).ToString("D"), "", "Error: Broken.", "Info: Copied.", "Warning: Skipped." };
			Assert.Equal(expected, File.ReadAllLines(this.dialogs.Path));
			Assert.Equal(new[] { "The log was saved." }, this.notifications.Infos);
		}

		[Fact]
		public void SaveAs_IntoAMissingFolder_ShowsTheError()
		{
			// The folder named missing is never created, so the write fails and only an error
			// notification appears.
			this.dialogs.Path = Path.Combine(this.folder.Root, "missing", "log.txt");

			this.viewModel.SaveAs.Execute(null);

			Assert.Equal(new[] { "The log could not be saved." }, this.notifications.Errors);
			Assert.Empty(this.notifications.Infos);
		}

		public void Dispose()
		{
			this.folder.Dispose();
		}

		/// <summary>
		/// Returns the same day on every read, so the saved header can be predicted.
		/// </summary>
		private class FixedClock : IDateTimeProvider
		{
			public DateTime Now
			{
				get { return new DateTime(2026, 3, 14); }
			}
		}
	}
}
