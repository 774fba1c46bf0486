/*
 * Key/value pair for one property read from an object, with the typed key also exposed as object.
 */
using SolveLix.Compare.Contracts;

namespace SolveLix.Compare;

public sealed class ObjectProperty<TKey>(TKey key, object value) : IObjectProperty
{
    object IObjectProperty.Key => Key;
    
    public TKey Key { get; private set; } = key;
    public object Value { get; private set; } = value;

    public override string ToString() => $"{Key}: {Value}";
}
