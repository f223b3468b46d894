using System;
using System.Collections.Generic;
using System.IO;
using PlaylistCopy.Services;

namespace PlaylistCopy.Tests
{
	/// <summary>
	/// Answers each dialog with a path that the test sets.
	/// </summary>
	internal class FakeDialogService : IDialogService
	{
		public string Path { get; set; }

		public string Filter { get; private set; }

		public bool ProgressShown { get; private set; }

		public string OpenSingleFile(string initDirectory, string filter)
		{
			this.Filter = filter;
			return this.Path;
		}

		public string OpenFolder(string description = null)
		{
			return this.Path;
		}

		public string SaveSingleFile(string initDirectory, string filter)
		{
			return this.Path;
		}

		public void ProgressDialog(Action<IWorkArguments> work, string title = null, string description = null)
		{
			this.ProgressShown = true;
		}
	}

	internal class FakeNotificationService : INotificationService
	{
		public List<string> Errors { get; } = new List<string>();

		public List<string> Infos { get; } = new List<string>();

		public void Error(string message)
		{
			this.Errors.Add(message);
		}

		public void Info(string message, string title)
		{
			this.Infos.Add(message);
		}
	}

	/// <summary>
	/// Turns IsCancelling on after the given number of progress reports.
	/// </summary>
	internal class FakeWorkArguments : IWorkArguments
	{
		public int CancelAfter { get; set; } = int.MaxValue;

		public List<string> Reports { get; } = new List<string>();

		public bool IsCancelling
		{
			get { return this.Reports.Count >= this.CancelAfter; }
		}

		public void ReportProgress(int percent, string text, string description)
		{
			this.Reports.Add(percent + " " + text + " " + description);
		}
	}

	/// <summary>
	/// A new folder under the temporary folder, deleted with its files on Dispose.
	/// </summary>
	internal class TempFolder : IDisposable
	{
		public TempFolder()
		{
			this.Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this.Root);
		}

		public string Root { get; private set; }

		/// <summary>
		/// Writes a file below the folder, with its folders, and returns its full path.
		/// </summary>
		public string Write(string relativePath, string content)
		{
			var path = Path.Combine(this.Root, relativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, content);
			return path;
		}

		public void Dispose()
		{
			Directory.Delete(this.Root, true);
		}
	}
}
