using SolveLix.Windows.Contracts.Images;
using Microsoft.Extensions.DependencyInjection;


namespace SolveLix.Windows.Contracts
{
    /// <summary>
    /// Entry point for registering this assembly's services: the image loader, which hands every
    /// registered image group to the image converter.
    /// </summary>
    public static class WindowsContractsDependencyExtensions
    {
        public static void AddWindowsContractsDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(IImageLoader), typeof(ImageLoader), ServiceLifetime.Singleton));
        }
    }
}
