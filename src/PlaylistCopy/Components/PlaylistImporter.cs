using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using PlaylistCopy.Contract;

namespace PlaylistCopy.Components
{
	/// <summary>
	/// Composes the playlist plug-ins in the Plugins folder beside the program with MEF.
	/// </summary>
	internal class PlaylistImporter : IPlaylistImporter
	{
		private readonly CompositionContainer container;

		/// <summary>
		/// The logger is exported to the plug-ins under the contract name "Logger".
		/// </summary>
		public PlaylistImporter(ILogger logger)
		{
			var catalog = new DirectoryCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"));
			this.container = new CompositionContainer(catalog);
			this.container.ComposeExportedValue("Logger", logger);
		}

		public IEnumerable<IPlaylist> Query()
		{
			return this.container.GetExportedValues<IPlaylist>();
		}
	}
}
