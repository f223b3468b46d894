/*
 * The about window's viewmodel: a Close command and a close-request handler.
 */
using System;
using System.Windows.Input;

namespace PlaylistCopy.ViewModels
{
	public interface IAboutWindowVm
	{
		ICommand Close { get; }

		EventHandler CloseReqest { get; set; }
	}
}
