/*
 * Composite key: indexed and counted parts, enumerable and comparable with other composite keys.
 */
using System;
using System.Collections;

namespace BusinessFramework.Contracts;

public interface IMultiKey : IEquatable<IMultiKey>, IEnumerable
{
    object this[int index] { get; }

    int Count { get; }
}
