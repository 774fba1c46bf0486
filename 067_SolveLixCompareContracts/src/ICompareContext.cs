namespace SolveLix.Compare.Contracts;

/// <summary>
/// Supplies the pairs of one comparison and decides which of them are ignored.
/// </summary>
public interface ICompareContext<T, TPair>
{
    TPair CreatePair(T source, T target);
    bool IsObjectIgnored(TPair pair);
}
