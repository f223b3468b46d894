/*
 * Shows modal Ookii task dialogs that each have a single OK button. Error takes both its heading
 * and its window title from the localizer. Info takes its heading from the caller and localizes
 * only the window title. Both reject a blank message and dispose the dialog after ShowDialog
 * returns.
 */
using System.Windows;
using CuttingEdge.Conditions;
using Ookii.Dialogs.Wpf;
using PlaylistCopy.Localization;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// Provides methods to present notifications to the user
	/// </summary>
	public class NotificationService : INotificationService
	{
		/// <summary>
		/// Starts as NullLocalizer.Instance and can be replaced later; the text keys used by Error
		/// and Info are looked up through whichever localizer is set when they run.
		/// </summary>
		public Localizer T { get; set; }

		public NotificationService()
		{
			T = NullLocalizer.Instance;
		}

		public void Error(string message)
		{
			Condition.Requires(message, "message").IsNotNullOrWhiteSpace();

			using (var dialog = new TaskDialog())
			{
				dialog.Buttons.Add(NewOkButton());
				dialog.Content = message;
				dialog.ButtonStyle = TaskDialogButtonStyle.Standard;
				dialog.MainInstruction = T("ErrorOccured");
				dialog.WindowTitle = T("Error");
				dialog.ShowDialog();
			}
		}

		public void Info(string message, string title)
		{
			Condition.Requires(message, "message").IsNotNullOrWhiteSpace();

			using (var dialog = new TaskDialog())
			{
				dialog.Buttons.Add(NewOkButton());
				dialog.Content = message;
				dialog.ButtonStyle = TaskDialogButtonStyle.Standard;
				dialog.MainInstruction = title;
				dialog.WindowTitle = T("Info");
				dialog.ShowDialog();
			}
		}

		private static TaskDialogButton NewOkButton()
		{
			return new TaskDialogButton("OK")
			{
				ButtonType = ButtonType.Ok
			};
		}
	}
}
