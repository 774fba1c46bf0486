/*
 * Creates ScreenCommand instances and adapts delegates that return a value to the action form the
 * command expects.
 */
using System;
using BusinessFramework.Client.Contracts.Actions;

namespace BusinessFramework.Client.Common.Screens
{
	public sealed class ScreenCommandFactory : IScreenCommandFactory
	{
		public ScreenCommand Create(string name, Action<ScreenActionCommand> execute, Func<bool> canExecuteFunc = null)
		{
			return new ScreenCommand(name, execute, canExecuteFunc);
		}

		/// <summary>
		/// The value the delegate returns is dropped.
		/// </summary>
		public ScreenCommand CreateFunc<T>(string name, Func<ScreenActionCommand, T> execute, Func<bool> canExecuteFunc = null)
		{
			// The lambda calls execute and drops its result, so it fits
			// Action<ScreenActionCommand>.
			return new ScreenCommand(name, command => execute(command), canExecuteFunc);
		}
	}
}
