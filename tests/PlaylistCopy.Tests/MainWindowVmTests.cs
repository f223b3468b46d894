/*
 * Tests MainWindowVm with fake dialogs and notifications, and with the real file, directory and
 * playlist services and plug-ins from the Plugins folder. Each test gets its own viewmodel and a
 * fresh temporary folder, which Dispose deletes. The fake dialog answers every prompt with the
 * test's Path. No localizer is given to the viewmodel, and the expected errors are bare resource
 * keys.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using PlaylistCopy.Components;
using PlaylistCopy.Logging;
using PlaylistCopy.Properties;
using PlaylistCopy.Services.Impl;
using PlaylistCopy.ViewModels;
using PlaylistCopy.ViewModels.Impl;
using Xunit;

namespace PlaylistCopy.Tests
{
	public class MainWindowVmTests : IDisposable
	{
		private readonly TempFolder folder = new TempFolder();
		private readonly FakeDialogService dialogs = new FakeDialogService();
		private readonly FakeNotificationService notifications = new FakeNotificationService();
		private readonly MainWindowVm viewModel;

		public MainWindowVmTests()
		{
			var fileService = new FileService();
			var playlistService = new PlaylistService(new PlaylistImporter(new BufferedLogger()), fileService);
			this.viewModel = new MainWindowVm(this.dialogs, playlistService, new BufferedLogger(),
				this.notifications, null, fileService, new DirectoryService());
		}

		[Fact]
		public void OpenPlaylist_TakesAFileOfAPlugInsType()
		{
			this.dialogs.Path = this.folder.Write("music.pls", "[playlist]");

			this.viewModel.OpenPlaylistCommand.Execute(null);

			// The filter is built from the plug-ins' extensions, so it equals "*.pls|*.pls" only
			// while pls is the sole extension found.
			Assert.Equal("*.pls|*.pls", this.dialogs.Filter);
			Assert.Equal(this.dialogs.Path, this.viewModel.PlaylistPath);
			Assert.Empty(this.notifications.Errors);
		}

		[Fact]
		public void OpenPlaylist_RefusesAnyOtherFile()
		{
			// The earlier path shows that a refused file leaves the current choice in place.
			this.viewModel.PlaylistPath = "old.pls";
			this.dialogs.Path = this.folder.Write("notes.txt", "[playlist]");

			this.viewModel.OpenPlaylistCommand.Execute(null);

			Assert.Equal("old.pls", this.viewModel.PlaylistPath);
			Assert.Equal(new[] { "FileTypeNotSupported" }, this.notifications.Errors);
		}

		[Fact]
		public void CopyPlaylist_WithAMissingPlaylist_ShowsAnErrorAndCopiesNothing()
		{
			// The file is never written, so the playlist is missing when the copy starts.
			this.viewModel.PlaylistPath = Path.Combine(this.folder.Root, "gone.pls");

			this.viewModel.CopyPlaylistCommand.Execute(null);

			Assert.Equal(new[] { "PlaylistFileDoesntExist" }, this.notifications.Errors);
			// The existence check fails before any progress dialog opens.
			Assert.False(this.dialogs.ProgressShown);
		}

		[Fact]
		public void FolderCommands_SetDestinationAndRoot_AndCanStartNeedsBothPaths()
		{
			this.dialogs.Path = this.folder.Root;
			this.viewModel.OpenDestinationPathCommand.Execute(null);
			this.viewModel.OpenPreserveRootPath.Execute(null);

			Assert.Equal(this.folder.Root, this.viewModel.DestinationPath);
			Assert.Equal(this.folder.Root, this.viewModel.RootPath);
			// Destination and root alone are not enough, and CanStart turns true once a playlist
			// path is also set.
			Assert.False(this.viewModel.CanStart);

			this.viewModel.PlaylistPath = "music.pls";
			Assert.True(this.viewModel.CanStart);
		}

		[Fact]
		public void ModeDescription_FollowsTheChosenMode()
		{
			this.viewModel.CopyMode = CopyMode.TryPreserveStructure;

			Assert.Equal(Resources.TryPreserveDescription, this.viewModel.ModeDescription);
		}

		[Fact]
		public void PlsPlugIn_ReadsOnlyTheFileEntries_InOrder()
		{
			var pls = new PlaylistImporter(new BufferedLogger()).Query().Single(playlist => playlist.PlaylistExtension == "pls");
			// The Title, Length, NumberOfEntries and Version lines must be ignored, and the
			// entries keep their order and their text, relative or absolute.
			var text = "[playlist]\nFile1=C:\\a.mp3\nTitle1=A\nLength1=10\nFile2=b.mp3\nNumberOfEntries=2\nVersion=2\n";

			Assert.Equal(new[] { "C:\\a.mp3", "b.mp3" }, pls.GetMusicFiles(new MemoryStream(Encoding.ASCII.GetBytes(text))));
			// Text without the [playlist] header yields no files, even when it has a File1 line.
			Assert.Empty(pls.GetMusicFiles(new MemoryStream(Encoding.ASCII.GetBytes("#EXTM3U\nFile1=a.mp3\n"))));
		}

		public void Dispose()
		{
			// Deletes the temporary folder and every file written to it.
			this.folder.Dispose();
		}
	}
}
