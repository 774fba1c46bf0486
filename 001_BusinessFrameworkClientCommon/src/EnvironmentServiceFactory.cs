/*
 * Builds EnvironmentService objects by direct construction, because the name, version and path
 * strings come from the caller rather than the container; each Create returns a new instance.
 */
using System;

namespace BusinessFramework.Client.Common
{
	internal sealed class EnvironmentServiceFactory : IEnvironmentServiceFactory
	{
		private readonly IServiceProvider _provider;

		public EnvironmentServiceFactory(IServiceProvider provider)
		{
			_provider = provider;
		}

		EnvironmentService IEnvironmentServiceFactory.Create(string applicationName, string applicationVersion, string applicationPath)
		{
			return new EnvironmentService(applicationName, applicationVersion, applicationPath);
		}
	}
}
