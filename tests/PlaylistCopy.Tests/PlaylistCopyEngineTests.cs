/*
 * Runs PlaylistCopyEngine end to end on a temporary folder. Each test writes source files and a
 * .pls playlist, builds an engine with one copy mode through Engine, and calls Copy. It then
 * checks the files under "out", the entries in the buffered log and the reports kept by the fake
 * work arguments. xUnit creates a new instance for each test, so every test gets its own folder,
 * log and work fake, and Dispose releases the folder afterwards.
 */
using System;
using System.IO;
using System.Linq;
using PlaylistCopy.Components;
using PlaylistCopy.Localization;
using PlaylistCopy.Logging;
using PlaylistCopy.Services.Impl;
using Xunit;

namespace PlaylistCopy.Tests
{
	public class PlaylistCopyEngineTests : IDisposable
	{
		private readonly TempFolder folder = new TempFolder();
		private readonly BufferedLogger log = new BufferedLogger();
		private readonly FakeWorkArguments work = new FakeWorkArguments();
		private readonly string a;
		private readonly string b;

		public PlaylistCopyEngineTests()
		{
			// Write returns a path, and the tests put these paths into playlists as entries.
			this.a = this.folder.Write("music/rock/a.mp3", "a");
			this.b = this.folder.Write("music/pop/b.mp3", "b");
		}

		private string Output(string relativePath)
		{
			return Path.Combine(this.folder.Root, "out", relativePath);
		}

		private string Playlist(string name, params string[] files)
		{
			// For files (x, y) this writes "[playlist]\nFile1=x\nFile2=y\n", numbering from 1 off
			// the zero-based index i. The file lands under list/, so a relative entry such as
			// "../music/pop/b.mp3" points back into music.
			return this.folder.Write("list/" + name, "[playlist]\n" + string.Join("\n", files.Select((file, i) => "File" + (i + 1) + "=" + file)) + "\n");
		}

		/// <summary>
		/// Configures the engine as MainWindowVm.CopyPlaylistWork does, with the plug-in that the program finds.
		/// </summary>
		private PlaylistCopyEngine Engine(string playlistPath, Action<PlaylistCopyEngine.Options> mode, bool overwrite = false)
		{
			// The importer gets its own logger, which keeps any parse messages out of this.log,
			// whose entries the tests count.
			var playlistService = new PlaylistService(new PlaylistImporter(new BufferedLogger()), new FileService());

			return new PlaylistCopyEngine(options =>
			{
				// The playlist is read inside this callback. The unsupported-playlist test expects
				// its exception from Copy, not from building the engine, so the callback runs when
				// copying.
				options
					.WithPlaylist(playlistService.GetPlaylistForFilePath(playlistPath))
					.WithPlaylistFile(playlistPath)
					.WithOutputDirectory(this.Output(""))
					.WithCopyService(new FileService())
					.WithWorkArguments(this.work)
					.WithLogger(this.log)
					.WithDirectoryService(new DirectoryService())
					.WithLocalizer(ResourceLocalizer.Instance)
					.WithOverwriteFiles(overwrite);
				// The test's copy mode is applied after the shared settings.
				mode(options);
			});
		}

		[Fact]
		public void DirectCopy_CopiesFilesFlat_WithRelativeEntriesTakenFromThePlaylistFolder()
		{
			this.Engine(this.Playlist("music.pls", this.a, "../music/pop/b.mp3"), options => options.DirectCopy()).Copy();

			Assert.Equal("a", File.ReadAllText(this.Output("a.mp3")));
			Assert.Equal("b", File.ReadAllText(this.Output("b.mp3")));
			Assert.All(this.log.Entries, entry => Assert.Equal(BufferedLogType.Info, entry.Type));
			Assert.Equal(2, this.log.Entries.Count());
			// The second report names b.mp3 as file 2 of 2 with 50: one of two files is done, so 1
			// / 2 gives 50.
			Assert.Equal("50 b.mp3 2 of 2", this.work.Reports[1]);
		}

		[Fact]
		public void TryPreserveStructure_KeepsFoldersBelowTheFolderAllFilesShare()
		{
			// Both files share music, so music/rock/a.mp3 and music/pop/b.mp3 become rock/a.mp3
			// and pop/b.mp3.
			this.Engine(this.Playlist("music.pls", this.a, this.b), options => options.TryPreserveStructure()).Copy();

			Assert.True(File.Exists(this.Output("rock/a.mp3")));
			Assert.True(File.Exists(this.Output("pop/b.mp3")));
		}

		[Fact]
		public void PreserveStructure_KeepsFoldersBelowTheRoot_AndSkipsAFileOutsideIt()
		{
			var outside = this.folder.Write("other/c.mp3", "c");

			this.Engine(this.Playlist("music.pls", this.a, outside), options => options.PreserveStructure(Path.Combine(this.folder.Root, "music"))).Copy();

			Assert.True(File.Exists(this.Output("rock/a.mp3")));
			// c.mp3 lies under other, not music, so it is skipped with a warning instead of being
			// copied flat.
			Assert.False(File.Exists(this.Output("c.mp3")));
			Assert.Equal(BufferedLogType.Warning, this.log.Entries.Last().Type);
			Assert.Contains("outside the root folder", this.log.Entries.Last().Message);
		}

		[Theory]
		[InlineData(true, "a", BufferedLogType.Info)]
		[InlineData(false, "old", BufferedLogType.Warning)]
		public void ExistingTargetFile_IsReplacedOnlyWhenOverwriteIsOn(bool overwrite, string content, BufferedLogType type)
		{
			// The target already exists before the copy, holding "old".
			this.folder.Write("out/a.mp3", "old");

			this.Engine(this.Playlist("music.pls", this.a), options => options.DirectCopy(), overwrite).Copy();

			Assert.Equal(content, File.ReadAllText(this.Output("a.mp3")));
			Assert.Equal(type, this.log.Entries.Single().Type);
		}

		[Fact]
		public void MissingFile_GetsAWarning_AndTheCopyGoesOn()
		{
			// The missing file comes first, so its warning precedes the info for a.mp3, which
			// still gets copied.
			this.Engine(this.Playlist("music.pls", Path.Combine(this.folder.Root, "gone.mp3"), this.a), options => options.DirectCopy()).Copy();

			Assert.Equal(new[] { BufferedLogType.Warning, BufferedLogType.Info }, this.log.Entries.Select(entry => entry.Type).ToArray());
			Assert.True(File.Exists(this.Output("a.mp3")));
		}

		[Fact]
		public void Cancelling_StopsBeforeTheNextFile()
		{
			// With CancelAfter at 1, a.mp3 is copied, b.mp3 is not, and the run ends with the
			// cancellation message.
			this.work.CancelAfter = 1;

			this.Engine(this.Playlist("music.pls", this.a, this.b), options => options.DirectCopy()).Copy();

			Assert.True(File.Exists(this.Output("a.mp3")));
			Assert.False(File.Exists(this.Output("b.mp3")));
			Assert.Equal("The copy was cancelled.", this.log.Entries.Last().Message);
		}

		[Fact]
		public void UnreadablePlaylistAndBlankRoot_FailInCopy()
		{
			var unsupported = this.Engine(this.Playlist("music.txt", this.a), options => options.DirectCopy());
			var blankRoot = this.Engine(this.Playlist("music.pls", this.a), options => options.PreserveStructure(" "));

			Assert.Throws<NotSupportedException>(() => unsupported.Copy());
			Assert.Throws<ArgumentException>(() => blankRoot.Copy());
			// Neither failure creates the output directory.
			Assert.False(Directory.Exists(this.Output("")));
		}

		public void Dispose()
		{
			this.folder.Dispose();
		}
	}
}
