using System.Collections.Generic;
using PlaylistCopy.Contract;

namespace PlaylistCopy.Services
{
	/// <summary>
	/// Finds the playlist plug-ins.
	/// </summary>
	public interface IPlaylistService
	{
		/// <summary>
		/// The extensions of all playlist plug-ins, without their dot.
		/// </summary>
		IEnumerable<string> GetAllExtensions();

		/// <summary>
		/// The plug-in that reads the file, or null when none does.
		/// </summary>
		IPlaylist GetPlaylistForFilePath(string filePath);
	}
}
