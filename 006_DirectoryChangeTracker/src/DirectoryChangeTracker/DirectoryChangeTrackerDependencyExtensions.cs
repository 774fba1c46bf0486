/*
 * Extends IServiceCollection with one method, called as
 * services.AddDirectoryChangeTrackerDependencies(), for registering the tracker's dependencies.
 */
using Microsoft.Extensions.DependencyInjection;

namespace DirectoryChangeTracker
{
    public static class DirectoryChangeTrackerDependencyExtensions
    {
        public static void AddDirectoryChangeTrackerDependencies(this IServiceCollection services)
        {

        }
    }
}
