using System.Collections.Generic;
using System.IO;

namespace PlaylistCopy.Contract
{
	/// <summary>
	/// A playlist format that a plug-in reads.
	/// </summary>
	public interface IPlaylist
	{
		/// <summary>
		/// The file extension of the format, without its dot, for example "pls".
		/// </summary>
		string PlaylistExtension { get; }

		/// <summary>
		/// The paths of the music files that the playlist names, in their order.
		/// </summary>
		IEnumerable<string> GetMusicFiles(Stream stream);
	}
}
