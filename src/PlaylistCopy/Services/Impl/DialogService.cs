/*
 * Shows the application's common dialogs: file open and save pickers, a folder picker, a modal
 * progress dialog and a message box. Each picker returns the chosen path, or null when the user
 * cancels. The progress dialog runs caller-supplied work and passes it a WorkArguments wrapper,
 * through which the work reports progress and checks for cancellation.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CuttingEdge.Conditions;
using Ookii.Dialogs.Wpf;
using Win32 = Microsoft.Win32;

namespace PlaylistCopy.Services.Impl
{
    internal class DialogService : IDialogService
    {
        public string OpenSingleFile(string initDirectory, string filter)
        {
            var openFileDialog = new Win32.OpenFileDialog
                                 {
                                     Filter = filter,
                                     InitialDirectory = initDirectory,
                                     Multiselect = false
                                 };

            // ShowDialog returns a nullable bool, so false and null both count as cancellation and
            // only an explicit true yields a path.
            if (openFileDialog.ShowDialog() != true)
                return null;

            return openFileDialog.FileName;
        }

        public string OpenFolder(string description = null)
        {
            var folderDialog = new VistaFolderBrowserDialog
                               {
                                   UseDescriptionForTitle = true,
                                   ShowNewFolderButton = true,
                                   Description = description
                               };

            bool? result = folderDialog.ShowDialog();
            if (result != true)
                return null;

            return folderDialog.SelectedPath;
        }

        public string SaveSingleFile(string initDirectory, string filter)
        {
            var saveFileDialog = new VistaSaveFileDialog
                                 {
                                     Filter = filter,
                                     InitialDirectory = initDirectory
                                 };

            if (saveFileDialog.ShowDialog() != true)
                return null;

            return saveFileDialog.FileName;
        }

        public void ProgressDialog(Action<IWorkArguments> work, string title = null, string description = null)
        {
            // Fails fast on a null work delegate, before any dialog is created.
            Condition.Requires(work, "work").IsNotNull();

            var progress = new ProgressDialog
                           {
                               ShowTimeRemaining = true,
                               WindowTitle = title,
                               Description = description
                           };

            var workArgs = new WorkArguments(progress);
            // The handler is attached before ShowDialog so the work is in place when the dialog
            // starts; the event's own sender and arguments are ignored in favour of workArgs.
            progress.DoWork += (s, a) => work(workArgs);
            progress.ShowDialog();
        }

        public void ShowDialog(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            // The clicked button is discarded, so this method suits notices rather than questions.
            MessageBox.Show(message, title, buttons, image);
        }

        /// <summary>
        /// Gives the work delegate only cancellation polling and progress reporting, not the dialog
        /// itself.
        /// </summary>
        public class WorkArguments : IWorkArguments
        {
            private readonly ProgressDialog progressDialog;

            public WorkArguments(ProgressDialog progressDialog)
            {
                Condition.Requires(progressDialog, "progressDialog").IsNotNull();
                this.progressDialog = progressDialog;
            }

            public bool IsCancelling
            {
                // The work must poll this to stop when the user cancels, because nothing here
                // halts it.
                get { return this.progressDialog.CancellationPending; }
            }

            public void ReportProgress(int percent, string text, string description)
            {
                this.progressDialog.ReportProgress(percent, text, description);
            }
        }
    }
}
