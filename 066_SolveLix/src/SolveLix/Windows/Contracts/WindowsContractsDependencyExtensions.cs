using SolveLix.ViewModels.Extensions.Dependencies;
using Microsoft.Extensions.DependencyInjection;


namespace SolveLix.Windows.Contracts
{
    /// <summary>
    /// Entry point for registering this assembly's services; it registers nothing itself.
    /// </summary>
    public static class WindowsContractsDependencyExtensions
    {
        public static void AddWindowsContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
