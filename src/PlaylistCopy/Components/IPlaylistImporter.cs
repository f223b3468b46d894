using System.Collections.Generic;
using PlaylistCopy.Contract;

namespace PlaylistCopy.Components
{
	/// <summary>
	/// Finds the playlist plug-ins.
	/// </summary>
	public interface IPlaylistImporter
	{
		IEnumerable<IPlaylist> Query();
	}
}
