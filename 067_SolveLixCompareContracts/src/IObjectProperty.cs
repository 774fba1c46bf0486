namespace SolveLix.Compare.Contracts;

/// <summary>
/// A keyed value read from one object before comparison.
/// </summary>
public interface IObjectProperty
{
    object Key { get; }
    object Value { get; }
}
