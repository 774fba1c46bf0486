/*
 * Registers one concrete class once with the container and makes several of its interfaces resolve
 * to that same registration, so that every interface hands out a single shared object per
 * lifetime. Each method first adds the concrete type, then adds a factory for each interface that
 * asks the provider for the concrete type. Every step goes through TryAdd, so an existing
 * registration for any of these types is kept rather than replaced or duplicated. The methods
 * differ only in lifetime, singleton or scoped, and in handling two, three or four interfaces.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace BusinessFramework.Client.Contracts
{
    /// <summary>
    /// These overloads take three to five type arguments, so they sit beside the framework's own
    /// one- and two-argument AddSingleton, TryAddSingleton, AddScoped and TryAddScoped without
    /// ambiguity.
    /// </summary>
    public static class DependencyInjectionExtensions
    {
        /// <summary>
        /// Example: with a class Cache implementing IReader and IWriter, AddSingleton&lt;IReader,
        /// IWriter, Cache&gt;() adds three descriptors, and resolving IReader, then IWriter, then
        /// Cache gives back the same Cache object each time.
        /// </summary>
        public static IServiceCollection AddSingleton<T1, T2, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where TImplementation : class, T1, T2
        {
            // Registers the concrete type under itself. If Cache is already registered with any
            // lifetime, this is skipped and the interfaces below forward to that earlier
            // registration, taking its lifetime.
            services.TryAddSingleton<TImplementation>();
            // The factory runs only when T1 is first resolved, so it asks the provider for the
            // concrete type rather than building a new object. This is what makes T1 and T2 share
            // one instance instead of each getting its own.
            services.TryAddSingleton<T1>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T2>(p => p.GetService<TImplementation>());
            // Returns the same collection so that registrations can be chained.
            return services;
        }

        /// <summary>
        /// Same scheme as the two-interface form, with a third interface also forwarded to the one
        /// concrete instance.
        /// </summary>
        public static IServiceCollection AddSingleton<T1, T2, T3, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where T3 : class
            where TImplementation : class, T1, T2, T3
        {
            services.TryAddSingleton<TImplementation>();
            services.TryAddSingleton<T1>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T2>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T3>(p => p.GetService<TImplementation>());
            return services;
        }

        /// <summary>
        /// Four-interface form; all four interfaces and the concrete type resolve to one singleton
        /// object.
        /// </summary>
        public static IServiceCollection AddSingleton<T1, T2, T3, T4, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where T3 : class
            where T4 : class
            where TImplementation : class, T1, T2, T3, T4
        {
            services.TryAddSingleton<TImplementation>();
            services.TryAddSingleton<T1>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T2>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T3>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T4>(p => p.GetService<TImplementation>());
            return services;
        }

        /// <summary>
        /// Its body matches AddSingleton with two interfaces, so both names keep existing
        /// registrations in the same way.
        /// </summary>
        public static IServiceCollection TryAddSingleton<T1, T2, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where TImplementation : class, T1, T2
        {
            services.TryAddSingleton<TImplementation>();
            services.TryAddSingleton<T1>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T2>(p => p.GetService<TImplementation>());
            return services;
        }

        public static IServiceCollection TryAddSingleton<T1, T2, T3, TImplementation>(this IServiceCollection services)
                    where T1 : class
                    where T2 : class
                    where T3 : class
                    where TImplementation : class, T1, T2, T3
        {
            services.TryAddSingleton<TImplementation>();
            services.TryAddSingleton<T1>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T2>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T3>(p => p.GetService<TImplementation>());
            return services;
        }

        /// <summary>
        /// Each of the four interface registrations is checked on its own, so an interface that is
        /// already registered keeps its old mapping while the rest are still forwarded.
        /// </summary>
        public static IServiceCollection TryAddSingleton<T1, T2, T3, T4, TImplementation>(this IServiceCollection services)
                    where T1 : class
                    where T2 : class
                    where T3 : class
                    where T4 : class
                    where TImplementation : class, T1, T2, T3, T4
        {
            services.TryAddSingleton<TImplementation>();
            services.TryAddSingleton<T1>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T2>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T3>(p => p.GetService<TImplementation>());
            services.TryAddSingleton<T4>(p => p.GetService<TImplementation>());
            return services;
        }

        /// <summary>
        /// Scoped counterpart: the concrete type is built once per scope, and within that scope T1,
        /// T2 and TImplementation all resolve to that one object. A different scope gets a
        /// different object.
        /// </summary>
        public static IServiceCollection AddScoped<T1, T2, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where TImplementation : class, T1, T2
        {
            // Scoped registration of the concrete class; as with the singleton form, an earlier
            // registration of the class with any lifetime wins.
            services.TryAddScoped<TImplementation>();
            // Because the factory is itself scoped, its provider is the current scope's provider,
            // so GetService returns the instance already owned by that scope.
            services.TryAddScoped<T1>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T2>(p => p.GetService<TImplementation>());
            return services;
        }

        public static IServiceCollection AddScoped<T1, T2, T3, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where T3 : class
            where TImplementation : class, T1, T2, T3
        {
            services.TryAddScoped<TImplementation>();
            services.TryAddScoped<T1>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T2>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T3>(p => p.GetService<TImplementation>());
            return services;
        }

        public static IServiceCollection AddScoped<T1, T2, T3, T4, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where T3 : class
            where T4 : class
            where TImplementation : class, T1, T2, T3, T4
        {
            services.TryAddScoped<TImplementation>();
            services.TryAddScoped<T1>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T2>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T3>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T4>(p => p.GetService<TImplementation>());
            return services;
        }

        /// <summary>
        /// Same body as AddScoped with two interfaces.
        /// </summary>
        public static IServiceCollection TryAddScoped<T1, T2, TImplementation>(this IServiceCollection services)
            where T1 : class
            where T2 : class
            where TImplementation : class, T1, T2
        {
            services.TryAddScoped<TImplementation>();
            services.TryAddScoped<T1>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T2>(p => p.GetService<TImplementation>());
            return services;
        }

        public static IServiceCollection TryAddScoped<T1, T2, T3, TImplementation>(this IServiceCollection services)
                    where T1 : class
                    where T2 : class
                    where T3 : class
                    where TImplementation : class, T1, T2, T3
        {
            services.TryAddScoped<TImplementation>();
            services.TryAddScoped<T1>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T2>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T3>(p => p.GetService<TImplementation>());
            return services;
        }

        /// <summary>
        /// Four-interface scoped form; as in the others, the concrete class is registered before
        /// the interfaces, but resolution order does not matter because each factory looks up the
        /// class only when it is called.
        /// </summary>
        public static IServiceCollection TryAddScoped<T1, T2, T3, T4, TImplementation>(this IServiceCollection services)
                    where T1 : class
                    where T2 : class
                    where T3 : class
                    where T4 : class
                    where TImplementation : class, T1, T2, T3, T4
        {
            services.TryAddScoped<TImplementation>();
            services.TryAddScoped<T1>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T2>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T3>(p => p.GetService<TImplementation>());
            services.TryAddScoped<T4>(p => p.GetService<TImplementation>());
            // Returns the collection unchanged apart from whichever descriptors were added.
            return services;
        }
    }
}
