namespace SolveLix.Compare.Contracts;

/// <summary>
/// Result of comparing one keyed property of a pair; a value is null for the side that lacks it.
/// </summary>
public interface IComparedProperty
{
    object Key { get; }
    CompareStatus Status { get; }
    object SourceValue { get; }
    object TargetValue { get; }
}
