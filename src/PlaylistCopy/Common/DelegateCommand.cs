using System;
using System.Windows.Input;

namespace PlaylistCopy.Common
{
	/// <summary>
	/// A command that runs an action and can always execute.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action execute;

		public DelegateCommand(Action execute)
		{
			this.execute = execute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			this.execute();
		}
	}
}
