/*
 * Contract with a single step that initializes a database from object settings.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Contracts
{
    public interface IDatabaseSystemInitializationManager
    {
        void Initialize(IDatabaseObjectSettings settings);
    }
}
