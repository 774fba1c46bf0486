/*
 * Combines a name, an action and an optional availability check into a screen command. CanExecute
 * runs the check again on each read and is true when no check was given. Execute runs the action
 * only while that check passes.
 */
using System;
using System.ComponentModel;
using BusinessFramework.Client.Contracts.Actions;
using BusinessFramework.Client.Contracts.Screens;

namespace BusinessFramework.Client.Common.Screens
{
	/// <summary>
	/// A named screen command that runs a delegate; CanExecute asks the optional check each time.
	/// </summary>
	public sealed class ScreenCommand : IScreenCommand
	{
		private readonly Action<ScreenActionCommand> _execute;
		private readonly Func<bool> _canExecuteFunc;

		public ScreenCommand(string name, Action<ScreenActionCommand> execute, Func<bool> canExecuteFunc = null)
		{
			Name = name;
			_execute = execute;
			_canExecuteFunc = canExecuteFunc;
		}

		public string Name { get; }

		public bool CanExecute => _canExecuteFunc?.Invoke() ?? true;

		public event EventHandler CanExecuteChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public void Execute(ScreenActionCommand command)
		{
			// The check is repeated here, so a call made while the command is disabled is dropped
			// without error.
			if (CanExecute)
			{
				_execute(command);
			}
		}
	}
}
