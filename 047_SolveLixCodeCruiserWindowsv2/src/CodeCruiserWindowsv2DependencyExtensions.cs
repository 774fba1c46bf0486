using SolveLix.CodeCruiser.Windows.v2.Dialogs;
using SolveLix.CodeCruiser.Windows.v2.WindowResources;
using SolveLix.Windows.Dialogs;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Windows.v2
{
    public static class CodeCruiserWindowsv2DependencyExtensions
    {
        public static void AddCodeCruiserWindowsv2Dependencies(this IServiceCollection services)
        {
            // Windows services resources
            services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(CodeCruiserWindowsServiceResources), ServiceLifetime.Singleton));
            // Both types are registered for one interface. GetService returns the last one, while
            // GetServices returns both in registration order.
            services.Add(new ServiceDescriptor(typeof(IWindowsServiceResources), typeof(CommonWindowsResources), ServiceLifetime.Singleton));
        }
    }
}
