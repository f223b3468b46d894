/*
 * Maps playlist importers to their file extensions. GetAllExtensions lists every importer's
 * extension. GetPlaylistForFilePath picks the first importer whose extension equals the file's
 * extension without its leading dot, or returns null when none matches.
 */
using System.Collections.Generic;
using System.Linq;
using CuttingEdge.Conditions;
using PlaylistCopy.Components;
using PlaylistCopy.Contract;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// Provides playlist support functionalities.
	/// </summary>
	internal class PlaylistService : IPlaylistService
	{
		private readonly IPlaylistImporter playlistImporter;
		private readonly IFileService fileService;

		public PlaylistService(IPlaylistImporter playlistImporter, IFileService fileService)
		{
			this.playlistImporter = playlistImporter;
			this.fileService = fileService;
		}

		public IEnumerable<string> GetAllExtensions()
		{
			return playlistImporter.Query().Select(playlist => playlist.PlaylistExtension).ToList();
		}

		public IPlaylist GetPlaylistForFilePath(string filePath)
		{
			Condition.Requires(filePath, "filePath").IsNotNullOrWhiteSpace();

			// For "songs.abc" the extension ".abc" becomes "abc", which is then compared with ==
			// and so is case-sensitive.
			var fileExt = this.fileService.FileExtension(filePath).TrimStart('.');

			return this.playlistImporter.Query().FirstOrDefault(playlist => playlist.PlaylistExtension == fileExt);
		}
	}
}
