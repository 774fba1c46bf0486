using System.Collections.Generic;

namespace SolveLix.Compare.Contracts;

/// <summary>
/// Pairs the items of two collections. T is contravariant, so a controller for a base item type
/// serves a collection of a derived one.
/// </summary>
public interface IPairController<in T, TPair, TContext>
{
    IEnumerable<TPair> MakePairs(IEnumerable<T> sourceCollection, IEnumerable<T> targetCollection, TContext context);
}
