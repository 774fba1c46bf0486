/*
 * Reports whether an object counts as a system object under the given connection settings.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface ISystemObject
    {
        bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings);
    }
}
