/*
 * Exposes the services of one session scope through static properties. Initialize must run first:
 * it stores the scope's provider and resolves four services, throwing if one is missing.
 * GetManager and GetRequiredService resolve from that stored provider on every call, so they throw
 * if Initialize has not run.
 */
using System;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Security;
using BusinessFramework.Client.Contracts.Services.Settings;
using BusinessFramework.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts
{
	public static class SessionGlobalServices
	{
		private static IServiceProvider ServiceProvider { get; set; }
		public static IControllerClientFactory ControllerClientFactory { get; private set; }
		public static IOperationLockService OperationLockService { get; private set; }
		public static ISecurityService SecurityService { get; private set; }
		public static ISessionSettingsService SettingsManager { get; private set; }

		public static void Initialize(IServiceProvider scope)
		{
			ServiceProvider = scope;
			ControllerClientFactory = scope.GetRequiredService<IControllerClientFactory>();
			SecurityService = scope.GetRequiredService<ISecurityService>();
			OperationLockService = scope.GetRequiredService<IOperationLockService>();
			SettingsManager = scope.GetRequiredService<ISessionSettingsService>();
		}

		/// <summary>
		/// Resolves the collection manager registered for this entity and key type pair, for
		/// example a manager for entities keyed by int; a missing registration throws.
		/// </summary>
		public static IObjectCollectionManager<TEntity, TKey> GetManager<TEntity, TKey>()
			where TEntity : IHasKey<TKey>
		{
			return ServiceProvider.GetRequiredService<IObjectCollectionManager<TEntity, TKey>>();
		}

		/// <summary>
		/// Nulls the factory, security and lock service properties, so reading them afterwards
		/// yields null until the next Initialize.
		/// </summary>
		public static void Clear()
		{
			ControllerClientFactory = null;
			SecurityService = null;
			OperationLockService = null;
		}

		public static T GetRequiredService<T>()
		{
			return ServiceProvider.GetRequiredService<T>();
		}
	}
}
