using System;
using System.Windows.Input;
using PlaylistCopy.Common;

namespace PlaylistCopy.ViewModels.Impl
{
	/// <summary>
	/// Viewmodel for the about window view.
	/// </summary>
	public class AboutWindowVm : IAboutWindowVm
	{
		public ICommand Close
		{
			// Invokes CloseReqest directly, so it must be set before the command runs.
			get { return new DelegateCommand(() => this.CloseReqest(this, EventArgs.Empty)); }
		}

		public EventHandler CloseReqest { get; set; }
	}
}
