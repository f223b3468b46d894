using System;
using System.IO;
using PlaylistCopy.Contract;

namespace PlaylistCopy.Logging
{
	/// <summary>
	/// The application log: appends a timestamped line for each message to a log file.
	/// </summary>
	internal class FileLogger : ILogger
	{
		private readonly object sync = new object();
		private readonly string path;

		public FileLogger(string path)
		{
			this.path = path;
		}

		public void Info(string message)
		{
			this.Write("INFO", message);
		}

		public void Warning(string message)
		{
			this.Write("WARNING", message);
		}

		public void Error(string message)
		{
			this.Write("ERROR", message);
		}

		public void ErrorException(Exception exception, string message)
		{
			this.Write("ERROR", message + Environment.NewLine + exception);
		}

		private void Write(string level, string message)
		{
			// The plug-in and the copy log from the progress dialog's worker thread.
			lock (this.sync)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(this.path));
				File.AppendAllText(this.path, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
			}
		}
	}
}
