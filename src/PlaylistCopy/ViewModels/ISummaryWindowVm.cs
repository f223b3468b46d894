/*
 * The summary window's state, which SummaryWindowOptions sets from a BufferedLogger and a
 * SummaryStatus before showing the window.
 */
using System;
using System.Collections.ObjectModel;
using PlaylistCopy.Logging;

namespace PlaylistCopy.ViewModels
{
	public interface ISummaryWindowVm
	{
		ObservableCollection<BufferedLogger.BufferedLoggerEntry> Logs { get; set; }

		SummaryStatus Status { get; set; }

		EventHandler CloseRequest { get; set; }
	}
}
