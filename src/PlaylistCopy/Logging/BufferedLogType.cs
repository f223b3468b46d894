/*
 * The severities of the entries that BufferedLogger keeps in memory.
 */
namespace PlaylistCopy.Logging
{
	public enum BufferedLogType
	{
		Info,
		Warning,
		Error
	}
}
