/*
 * Domain role of an entity: unknown, entity, sub-entity or dictionary.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    public enum DomainEntityType
    {
        Unknown,
        Entity,
        SubEntity,
        Dictionary
    }
}
