using System.IO;

namespace PlaylistCopy.Services
{
	/// <summary>
	/// Provides file methods.
	/// </summary>
	public interface IFileService
	{
		/// <summary>
		/// The extension with its dot, for example ".pls".
		/// </summary>
		string FileExtension(string path);

		bool Exists(string path);

		Stream ReadFile(string path);

		TextWriter WriteFile(string path, FileMode mode);

		void Copy(string source, string destination, bool overwrite);
	}
}
