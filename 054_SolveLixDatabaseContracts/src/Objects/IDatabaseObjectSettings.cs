/*
 * Settings shared by every database object: a platform, a settable name and an optional
 * description.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts.Objects
{
    [AsResolveFactoryParameter]
    public interface IDatabaseObjectSettings : IDatabaseItem
    {
        string Name { get; set; }

        string? Description { get; set; }
    }
}
