/*
 * Contract for relation settings that can produce a copy of themselves.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectRelationSettings : IDatabaseObjectSettings
    {
        IDatabaseDataObjectRelationSettings Clone();
    }
}
