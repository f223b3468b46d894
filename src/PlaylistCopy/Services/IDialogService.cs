using System;

namespace PlaylistCopy.Services
{
	/// <summary>
	/// Shows the dialogs that ask the user for files and folders, and the progress dialog.
	/// </summary>
	public interface IDialogService
	{
		/// <summary>
		/// Returns the chosen file, or null when the user cancels.
		/// </summary>
		string OpenSingleFile(string initDirectory, string filter);

		/// <summary>
		/// Returns the chosen folder, or null when the user cancels.
		/// </summary>
		string OpenFolder(string description = null);

		/// <summary>
		/// Returns the chosen file, or null when the user cancels.
		/// </summary>
		string SaveSingleFile(string initDirectory, string filter);

		void ProgressDialog(Action<IWorkArguments> work, string title = null, string description = null);
	}
}
