/*
 * Thin wrappers over System.IO.Directory that reject a null, empty or whitespace path with a
 * CuttingEdge.Conditions check before testing for or creating a directory.
 */
using System.IO;
using CuttingEdge.Conditions;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// Provides directory methods.
	/// </summary>
	internal class DirectoryService : IDirectoryService
	{
		public bool DirectoryExist(string path)
		{
			Condition.Requires(path, "path").IsNotNullOrWhiteSpace();

			return Directory.Exists(path);
		}

		public void CreateDirectory(string path)
		{
			Condition.Requires(path, "path").IsNotNullOrWhiteSpace();

			Directory.CreateDirectory(path);
		}
	}
}
