/*
 * Records one property's comparison result: its key, the status it received, and the value from
 * each side. All four are set only by the constructor, and the key is also exposed untyped through
 * IComparedProperty.
 */
using SolveLix.Compare.Contracts;

namespace SolveLix.Compare;

public sealed class ComparedProperty<TKey>(TKey key, CompareStatus status, object sourceValue, object targetValue)
    : IComparedProperty
{
    object IComparedProperty.Key => Key;
    
    public TKey Key { get; private set; } = key;
    public CompareStatus Status { get; private set; } = status;
    public object SourceValue { get; private set; } = sourceValue;
    public object TargetValue { get; private set; } = targetValue;

    public override string ToString() => $"{Status}, {Key}: src({SourceValue}) <=> trgt({TargetValue})";
}
