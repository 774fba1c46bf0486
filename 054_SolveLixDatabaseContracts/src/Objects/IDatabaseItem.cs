/*
 * Base contract for anything tied to a single DatabasePlatform; switchers use that platform as
 * their key.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseItem
    {
        DatabasePlatform Platform { get; }
    }
}
