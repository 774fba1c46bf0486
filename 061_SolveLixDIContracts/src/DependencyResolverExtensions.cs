/*
 * Generic wrappers over IScope that pass typeof(T) to the untyped Resolve and ResolveAll methods
 * and cast each result to T.
 */
namespace SolveLix.DI.Contracts
{
    using System.Collections.Generic;

    public static class DependencyResolverExtensions
    {
        public static T Resolve<T>(this IScope scope, params Parameter[] parameters)
        {
            return (T) scope.Resolve(typeof(T), parameters);
        }

        public static T Resolve<T>(this IScope scope, string name, params Parameter[] parameters)
        {
            return (T) scope.Resolve(typeof(T), name, parameters);
        }

        public static IEnumerable<T> ResolveAll<T>(this IScope scope)
        {
            // Runs lazily, so scope.ResolveAll is called only on first enumeration, and an item
            // that is not a T throws.
            foreach (var o in scope.ResolveAll(typeof(T)))
                yield return (T) o;
        }
    }
}
