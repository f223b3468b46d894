// Stand-in for the Ookii.Dialogs.Wpf package, which the package registry does not serve.
// Holds only the members that PlaylistCopy calls, each handing on to .NET Framework's own dialogs.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Forms = System.Windows.Forms;
using Win32 = Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
	/// <summary>
	/// Picks a folder through the Windows Forms folder browser.
	/// </summary>
	public class VistaFolderBrowserDialog
	{
		public bool UseDescriptionForTitle { get; set; }

		public bool ShowNewFolderButton { get; set; }

		public string Description { get; set; }

		public string SelectedPath { get; set; }

		public bool? ShowDialog()
		{
			using (var dialog = new Forms.FolderBrowserDialog { Description = this.Description, ShowNewFolderButton = this.ShowNewFolderButton })
			{
				if (dialog.ShowDialog() != Forms.DialogResult.OK)
				{
					return false;
				}

				this.SelectedPath = dialog.SelectedPath;
				return true;
			}
		}
	}

	/// <summary>
	/// Asks for a file name to save to through the framework's save-file dialog.
	/// </summary>
	public class VistaSaveFileDialog
	{
		public string Filter { get; set; }

		public string InitialDirectory { get; set; }

		public string FileName { get; set; }

		public bool? ShowDialog()
		{
			var dialog = new Win32.SaveFileDialog { Filter = this.Filter, InitialDirectory = this.InitialDirectory };
			var result = dialog.ShowDialog();
			this.FileName = dialog.FileName;
			return result;
		}
	}

	public enum ButtonType
	{
		Ok
	}

	public enum TaskDialogButtonStyle
	{
		Standard
	}

	public class TaskDialogButton
	{
		public TaskDialogButton(string text)
		{
			this.Text = text;
		}

		public string Text { get; private set; }

		public ButtonType ButtonType { get; set; }
	}

	/// <summary>
	/// Shows its instruction and content in a message box with an OK button, the only button
	/// that PlaylistCopy adds. A component, as in the package, so callers dispose it.
	/// </summary>
	public class TaskDialog : Component
	{
		public TaskDialog()
		{
			this.Buttons = new List<TaskDialogButton>();
		}

		public List<TaskDialogButton> Buttons { get; private set; }

		public string Content { get; set; }

		public TaskDialogButtonStyle ButtonStyle { get; set; }

		public string MainInstruction { get; set; }

		public string WindowTitle { get; set; }

		public void ShowDialog()
		{
			MessageBox.Show(this.MainInstruction + "\n\n" + this.Content, this.WindowTitle, MessageBoxButton.OK);
		}
	}
}
