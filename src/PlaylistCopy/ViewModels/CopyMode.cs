/*
 * How PlaylistCopyEngine lays out the copied files below the output folder.
 */
namespace PlaylistCopy.ViewModels
{
	public enum CopyMode
	{
		Direct,
		PreserveStrcture,
		TryPreserveStructure
	}
}
