/*
 * Passes each IFileService call straight to System.IO's File and Path methods, so that callers
 * such as the copy engine can be given another implementation.
 */
using System.IO;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// Provides file methods.
	/// </summary>
	internal class FileService : IFileService
	{
		public string FileExtension(string path)
		{
			return Path.GetExtension(path);
		}

		public bool Exists(string path)
		{
			return File.Exists(path);
		}

		public Stream ReadFile(string path)
		{
			return File.OpenRead(path);
		}

		public TextWriter WriteFile(string path, FileMode mode)
		{
			// Disposing the writer also closes its FileStream.
			return new StreamWriter(new FileStream(path, mode, FileAccess.Write));
		}

		public void Copy(string source, string destination, bool overwrite)
		{
			File.Copy(source, destination, overwrite);
		}
	}
}
