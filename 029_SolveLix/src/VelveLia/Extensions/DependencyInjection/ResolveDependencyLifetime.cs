/*
 * Lifetime choices for the dependency-injection attributes in this namespace; their constructors
 * default to Scoped.
 */
#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 0x01,
    
    ResolveDependencySingleton = 0x02,
}
