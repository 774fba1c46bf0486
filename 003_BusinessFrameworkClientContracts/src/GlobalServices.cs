/*
 * Holds process-wide service references in static properties so that code without injection can
 * reach them. Initialize resolves all four from the provider and throws if any of them is not
 * registered; Clear sets them back to null. Before Initialize or after Clear, Logger falls back to
 * a logger that discards every entry, while the other properties return null.
 */
using System;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Contracts
{
	public static class GlobalServices
	{
		private static ILogger _logger;
		public static ILogger Logger => _logger ?? CriticalLogger;

		public static IEnvironmentService Environment { get; private set; }
		public static IExceptionHandler ExceptionHandler { get; private set; }
		public static IMessageBoxService MessageBoxService { get; private set; }
		
		private static ILogger CriticalLogger { get; } = Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance;

		public static void Initialize(IServiceProvider provider)
		{
			_logger = provider.GetRequiredService<ILogger>();
			ExceptionHandler = provider.GetRequiredService<IExceptionHandler>();
			MessageBoxService = provider.GetRequiredService<IMessageBoxService>();
			Environment = provider.GetRequiredService<IEnvironmentService>();
		}

		public static void Clear()
		{
			_logger = null;
			ExceptionHandler = null;
			MessageBoxService = null;
			Environment = null;
		}
	}
}
