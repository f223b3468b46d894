using System;

namespace PlaylistCopy.Contract
{
	/// <summary>
	/// Records messages for the user or the application log.
	/// </summary>
	public interface ILogger
	{
		void Info(string message);

		void Warning(string message);

		void Error(string message);

		void ErrorException(Exception exception, string message);
	}
}
