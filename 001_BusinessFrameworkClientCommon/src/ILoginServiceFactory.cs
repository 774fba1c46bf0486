/*
 * Factory contract that builds a LoginService, with integrated security chosen by a flag.
 */
using BusinessFramework.Client.Common.Services.Security;

namespace BusinessFramework.Client.Common
{
	public interface ILoginServiceFactory
	{
		LoginService Create(bool integratedSecurity);
	}
}
