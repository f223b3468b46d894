/*
 * Copies the music files that one playlist names into an output folder, reporting progress and
 * watching for cancellation through IWorkArguments. A caller sets the engine up once through the
 * Options object passed to the constructor's callback, then calls Copy. Copy checks the options,
 * reads the playlist through its plug-in, turns each entry into a full path and copies it to a
 * target chosen by the mode. Direct drops the folders, PreserveStrcture keeps each path below a
 * given root, and TryPreserveStructure keeps each path below the files' deepest shared folder.
 * Problems with single files are logged as warnings and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlaylistCopy.Contract;
using PlaylistCopy.Localization;
using PlaylistCopy.ViewModels;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// Copies the files that a playlist names into an output directory.
	/// </summary>
	internal class PlaylistCopyEngine
	{
		private IPlaylist playlist;
		private string playlistFile;
		private string outputDirectory;
		private IFileService copyService;
		private IWorkArguments workArguments;
		private ILogger logger;
		private IDirectoryService directoryService;
		/// <summary>
		/// Until WithLocalizer is called, each message is its key formatted with the arguments.
		/// </summary>
		private Localizer t = NullLocalizer.Instance;
		private bool overwriteFiles;
		/// <summary>
		/// Direct stays in force when configure calls no mode method.
		/// </summary>
		private CopyMode mode = CopyMode.Direct;
		private string rootPath;

		/// <summary>
		/// Only records the options; every check happens in Copy.
		/// </summary>
		public PlaylistCopyEngine(Action<Options> configure)
		{
			// Options writes straight into this engine's fields, so the setup is complete when
			// configure returns.
			configure(new Options(this));
		}

		public void Copy()
		{
			// A null plug-in means that none reads this file, since GetPlaylistForFilePath returns
			// null then.
			if (this.playlist == null)
			{
				throw new NotSupportedException(this.t("PlaylistNotSupported", this.playlistFile));
			}

			// A blank root is refused before the playlist is opened.
			if (this.mode == CopyMode.PreserveStrcture && string.IsNullOrWhiteSpace(this.rootPath))
			{
				throw new ArgumentException(this.t("RootPathMissing"));
			}

			// Relative entries are relative to the playlist file's folder.
			var playlistDirectory = Path.GetDirectoryName(Path.GetFullPath(this.playlistFile));
			List<string> files;

			using (var stream = this.copyService.ReadFile(this.playlistFile))
			{
				// Combine keeps an absolute entry and puts the playlist folder before a relative
				// one, and GetFullPath resolves the ".." parts. With playlist C:\Lists\a.pls, the
				// entry ..\Music\b.mp3 becomes C:\Music\b.mp3. ToList runs the plug-in's query
				// while the stream is still open.
				files = this.playlist.GetMusicFiles(stream).Select(file => Path.GetFullPath(Path.Combine(playlistDirectory, file))).ToList();
			}

			// root stays null in Direct mode, and in TryPreserveStructure when the files share no
			// folder. In both cases each file is copied under its bare name.
			var root = this.mode == CopyMode.PreserveStrcture ? Path.GetFullPath(this.rootPath)
				: this.mode == CopyMode.TryPreserveStructure ? CommonDirectory(files) : null;

			for (var i = 0; i < files.Count; i++)
			{
				// Cancellation is checked before each file, so a copy that has started finishes
				// first.
				if (this.workArguments.IsCancelling)
				{
					this.logger.Warning(this.t("CopyCancelled"));
					return;
				}

				var file = files[i];
				// The percent counts the files before this one. With 4 files it reports 0, 25, 50
				// and 75, never 100.
				this.workArguments.ReportProgress(i * 100 / files.Count, Path.GetFileName(file), this.t("FileOfFiles", i + 1, files.Count));

				if (!this.copyService.Exists(file))
				{
					this.logger.Warning(this.t("FileNotFound", file));
					continue;
				}

				// Without a root, files of the same name from different folders get the same
				// target, and the later one is skipped or overwrites the earlier.
				var relativePath = root == null ? Path.GetFileName(file) : RelativePath(file, root);

				// This can be null only in PreserveStrcture, for a file outside the given root,
				// because the common folder holds every file.
				if (relativePath == null)
				{
					this.logger.Warning(this.t("FileOutsideRoot", file, root));
					continue;
				}

				var target = Path.Combine(this.outputDirectory, relativePath);

				// Without overwrite, an existing target is kept and logged. With overwrite, the
				// copy replaces it.
				if (!this.overwriteFiles && this.copyService.Exists(target))
				{
					this.logger.Warning(this.t("FileExists", target));
					continue;
				}

				// The target's folders below the output must exist before the copy.
				this.directoryService.CreateDirectory(Path.GetDirectoryName(target));
				this.copyService.Copy(file, target, this.overwriteFiles);
				this.logger.Info(this.t("FileCopied", file, target));
			}
		}

		/// <summary>
		/// The path of the file below the folder, or null when the file is outside it.
		/// </summary>
		private static string RelativePath(string file, string folder)
		{
			// The added separator makes the match end at a folder boundary. With folder C:\Music,
			// C:\Music\a.mp3 gives a.mp3, but C:\MusicOld\a.mp3 gives null. Trimming first stops a
			// root written as C:\Music\ from getting a second separator.
			var prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

			// Case is ignored, so C:\music and C:\Music match.
			return file.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? file.Substring(prefix.Length) : null;
		}

		/// <summary>
		/// The deepest folder that holds all the files, or null when they share none.
		/// </summary>
		private static string CommonDirectory(IList<string> files)
		{
			// Starts at the first file's folder and climbs one parent at a time until each file
			// lies below it. For C:\M\A\1.mp3 and C:\M\B\2.mp3 it climbs from C:\M\A to C:\M. An
			// empty list gives null.
			var common = files.Count == 0 ? null : Path.GetDirectoryName(files[0]);

			foreach (var file in files)
			{
				// GetDirectoryName returns null above a drive root, so files on different drives
				// end with null.
				while (common != null && RelativePath(file, common) == null)
				{
					common = Path.GetDirectoryName(common);
				}
			}

			return common;
		}

		/// <summary>
		/// Sets the engine's options; each method returns the same options for chaining.
		/// </summary>
		public class Options
		{
			private readonly PlaylistCopyEngine engine;

			public Options(PlaylistCopyEngine engine)
			{
				this.engine = engine;
			}

			public Options WithPlaylist(IPlaylist playlist)
			{
				this.engine.playlist = playlist;
				return this;
			}

			public Options WithPlaylistFile(string playlistFile)
			{
				this.engine.playlistFile = playlistFile;
				return this;
			}

			public Options WithOutputDirectory(string outputDirectory)
			{
				this.engine.outputDirectory = outputDirectory;
				return this;
			}

			public Options WithCopyService(IFileService copyService)
			{
				this.engine.copyService = copyService;
				return this;
			}

			public Options WithWorkArguments(IWorkArguments workArguments)
			{
				this.engine.workArguments = workArguments;
				return this;
			}

			public Options WithLogger(ILogger logger)
			{
				this.engine.logger = logger;
				return this;
			}

			public Options WithDirectoryService(IDirectoryService directoryService)
			{
				this.engine.directoryService = directoryService;
				return this;
			}

			public Options WithLocalizer(Localizer localizer)
			{
				this.engine.t = localizer;
				return this;
			}

			public Options WithOverwriteFiles(bool overwriteFiles)
			{
				this.engine.overwriteFiles = overwriteFiles;
				return this;
			}

			/// <summary>
			/// The three mode methods return nothing, so a mode ends the chain, and when several
			/// are called the last one wins.
			/// </summary>
			public void DirectCopy()
			{
				this.engine.mode = CopyMode.Direct;
			}

			public void TryPreserveStructure()
			{
				this.engine.mode = CopyMode.TryPreserveStructure;
			}

			/// <summary>
			/// The root is checked and made a full path only in Copy.
			/// </summary>
			public void PreserveStructure(string rootPath)
			{
				this.engine.mode = CopyMode.PreserveStrcture;
				this.engine.rootPath = rootPath;
			}
		}
	}
}
