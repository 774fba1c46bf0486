/*
 * Stores entries in a Hashtable-backed base dictionary and copies each added value into a list, so
 * enumerating yields values in the order they were added.
 */
using System.Collections;
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils.Collections;

public sealed class NoOrderedDictionary<TValue> : NullKeyDictionary<TValue> {
    private readonly List<TValue> _list;

    public NoOrderedDictionary() : this(0) { }

    public NoOrderedDictionary(int capacity) : base(new Hashtable(capacity)) {
        _list = new List<TValue>(capacity);
    }

    public override void Add(object? key, TValue value) {
        // Runs before the list add, so an add that throws leaves the list unchanged.
        base.Add(key, value);
        _list.Add(value);
    }

    public override void Clear() {
        base.Clear();
        _list.Clear();
    }

    public override IEnumerator<TValue> GetEnumerator() {
        return _list.GetEnumerator();
    }
}
