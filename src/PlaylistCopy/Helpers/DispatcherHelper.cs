using System;
using System.Windows;

namespace PlaylistCopy.Helpers
{
	public static class DispatcherHelper
	{
		/// <summary>
		/// Runs the action on the UI thread and waits for it, also when called from another thread.
		/// </summary>
		public static void SafeDispatch(Action action)
		{
			var dispatcher = Application.Current.Dispatcher;

			if (dispatcher.CheckAccess())
			{
				action();
			}
			else
			{
				dispatcher.Invoke(action);
			}
		}
	}
}
