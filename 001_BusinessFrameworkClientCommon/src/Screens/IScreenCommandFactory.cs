/*
 * Factory contract, marked for scoped lifetime, that wraps a named action or value-returning
 * function into a ScreenCommand, with an optional can-execute predicate that is null when omitted.
 */
using System;
using BusinessFramework.Client.Contracts.Actions;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Common.Screens
{
	[ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
	public interface IScreenCommandFactory
	{
		ScreenCommand Create(string name, Action<ScreenActionCommand> execute, Func<bool> canExecuteFunc = null);
		ScreenCommand CreateFunc<T>(string name, Func<ScreenActionCommand, T> execute, Func<bool> canExecuteFunc = null);
	}
}
