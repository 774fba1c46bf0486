namespace SolveLix.Compare.Contracts;

/// <summary>
/// Result of comparing a source item with its target item. Added: only the source has it;
/// Deleted: only the target has it.
/// </summary>
public enum CompareStatus
{
    None,
    Equal,
    Added,
    Deleted,
    Different,
    Ignored,
    SystemUp2Date,

    // Names of the earlier version, kept as aliases of the current ones.
    Equals = Equal,
    NonEqual = Different,
    Removed = Deleted,
    SkippedSystemObject = Ignored
}
