/*
 * Factory contract that builds an EnvironmentService from an application's name, version and path.
 */
namespace BusinessFramework.Client.Common
{
	public interface IEnvironmentServiceFactory
	{
		EnvironmentService Create(string applicationName, string applicationVersion, string applicationPath);
	}
}
