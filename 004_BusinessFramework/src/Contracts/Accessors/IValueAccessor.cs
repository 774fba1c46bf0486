/*
 * Read-only, covariant view of a scoped value: whether it is set, the value itself and the key it
 * was stored under.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Contracts.Accessors;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IValueAccessor<out T>
{
    bool IsInitialized { get; }

    T Value { get; }

    string ValueKey { get; }
}
