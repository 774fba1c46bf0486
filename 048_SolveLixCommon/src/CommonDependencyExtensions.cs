using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Common
{
    public static class CommonDependencyExtensions
    {
        /// <summary>
        /// Registers the services of SolveLix.Common that other parts resolve.
        /// </summary>
        public static IServiceCollection AddCommonDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IConfirmationService, ConfirmationService>();
            return services;
        }
    }
}
