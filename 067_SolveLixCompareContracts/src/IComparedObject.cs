using System.Collections.Generic;

namespace SolveLix.Compare.Contracts;

/// <summary>
/// A source item paired with its target item; either side may be null.
/// </summary>
public interface IComparedObject
{
    CompareStatus Status { get; }
    IReadOnlyCollection<IComparedProperty> Properties { get; }
    object Source { get; }
    object Target { get; }
    bool HasChildren { get; }
    IReadOnlyCollection<IComparedObject> Children { get; }
}

/// <summary>
/// Typed view of a pair; TPair is the type of its child pairs.
/// </summary>
public interface IComparedObject<T, TPair> : IComparedObject
{
    new T Source { get; }
    new T Target { get; }
    new IReadOnlyCollection<TPair> Children { get; }
}
