/*
 * Contract, tagged with the singleton lifetime, that returns whether a password is valid and hands
 * back validation error text through an out parameter.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Security;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IPasswordService
{
    bool IsValidPassword(string password, out string validationError);
}
