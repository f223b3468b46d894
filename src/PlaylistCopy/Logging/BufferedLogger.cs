/*
 * Collects log messages in memory as typed entries so they can be shown together later, as
 * SummaryWindowOptions does for the summary window. Each call to Info, Warning or Error appends
 * one entry. ErrorException folds the exception's message into an Error entry.
 */
using System;
using System.Collections.Generic;
using PlaylistCopy.Contract;

namespace PlaylistCopy.Logging
{
	/// <summary>
	/// Keeps its entries in memory, in the order they were logged.
	/// </summary>
	public class BufferedLogger : ILogger
	{
		private readonly List<BufferedLoggerEntry> entries = new List<BufferedLoggerEntry>();

		/// <summary>
		/// This is the live list, so it grows with each later message.
		/// </summary>
		public IEnumerable<BufferedLoggerEntry> Entries
		{
			get { return this.entries; }
		}

		public void Info(string message)
		{
			this.entries.Add(new BufferedLoggerEntry(BufferedLogType.Info, message));
		}

		public void Warning(string message)
		{
			this.entries.Add(new BufferedLoggerEntry(BufferedLogType.Warning, message));
		}

		public void Error(string message)
		{
			this.entries.Add(new BufferedLoggerEntry(BufferedLogType.Error, message));
		}

		public void ErrorException(Exception exception, string message)
		{
			// Only the exception's message is kept. For "Copy failed" and "Access denied." the
			// entry reads "Copy failed Access denied.".
			this.Error(message + " " + exception.Message);
		}

		public class BufferedLoggerEntry
		{
			public BufferedLoggerEntry(BufferedLogType type, string message)
			{
				this.Type = type;
				this.Message = message;
			}

			public BufferedLogType Type { get; private set; }

			public string Message { get; private set; }
		}
	}
}
