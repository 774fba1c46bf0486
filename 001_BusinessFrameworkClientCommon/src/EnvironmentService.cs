/*
 * Gives the application's install path and per-user folders for application data and documents,
 * built from a name, version and path fixed at construction.
 */
using System;
using System.IO;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Contracts.Utils.IO;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Common
{
	[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
	public class EnvironmentService : IEnvironmentService
	{
		private readonly string _applicationVersion;

		private readonly string _applicationName;

		public EnvironmentService(string applicationName, string applicationVersion, string applicationPath)
		{
			_applicationVersion = applicationVersion;
			ApplicationPath = applicationPath;
			// Only the name goes through PathHelper; the version is used as given when
			// AppDataDirectory builds its path.
			_applicationName = PathHelper.NormalizePathName(applicationName);
		}

		public string ApplicationPath { get; private set; }

		public string AppDataDirectory
		{
			// Versioned: each version gets its own folder under ApplicationData, whereas
			// MyDocumentsDirectory below is shared by all versions.
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _applicationName, _applicationVersion); }
		}

		public string MyDocumentsDirectory
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), _applicationName); }
		}
	}
}
