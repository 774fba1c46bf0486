/*
 * Contract for a singleton-registered factory that produces an IODataClient bound to a supplied
 * Uri.
 */
using System;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Connection
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IODataClientFactory
    {
        IODataClient Create(Uri uri);
    }
}
