/*
 * Parses a PLS playlist stream into its entry paths, and is exported through MEF as an IPlaylist
 * with an imported logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using PlaylistCopy.Contract;

namespace PlsPlaylist
{
	[Export(typeof(IPlaylist))]
	public class PlsPlaylistImpl : IPlaylist
	{
		private readonly ILogger logger;

		[ImportingConstructor]
		public PlsPlaylistImpl([Import("Logger")] ILogger logger)
		{
			this.logger = logger;
		}

		public string PlaylistExtension => "pls";

		public IEnumerable<string> GetMusicFiles(Stream stream)
		{
			const string playlist = "[playlist]";

			// The method is an iterator, so this log and all reading run only once the result is
			// enumerated.
			logger.Info("Started parsing PLS playlist...");
			using (StreamReader streamReader = new StreamReader(stream, Encoding.Default))
			{
				string text = streamReader.ReadLine();

				// The header is matched case-insensitively, so any other first line yields no
				// files.
				if (text == null || !text.ToLowerInvariant().Equals(playlist))
				{
					yield break;
				}

				text = streamReader.ReadLine();
				while (text != null)
				{
					if (text.ToLowerInvariant().StartsWith("file"))
					{
						// Keeps the text after the first '=', so "File1=a.mp3" gives "a.mp3"; with
						// no '=', IndexOf gives -1, nothing is removed, and the whole line is
						// returned.
						yield return text.Remove(0, text.IndexOf('=') + 1);
					}
					text = streamReader.ReadLine();
				}
			}
		}
	}
}
