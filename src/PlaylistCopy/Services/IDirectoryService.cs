namespace PlaylistCopy.Services
{
	/// <summary>
	/// Provides directory methods.
	/// </summary>
	public interface IDirectoryService
	{
		bool DirectoryExist(string path);

		void CreateDirectory(string path);
	}
}
