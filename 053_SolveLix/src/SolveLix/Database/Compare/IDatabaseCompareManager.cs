/*
 * Singleton comparison entry point that hands out pair controllers for data objects, fields,
 * indexes and relations, each typed to a pair type the caller chooses. Get returns a manager fixed
 * to one pair type, which exposes the same controllers as properties instead of generic methods.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IDatabaseCompareManager
    : IDatabaseItem
{
    IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>>
        GetDataObjectController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>>
        GetDatabaseFieldController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>>
        GetDataObjectIndexController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>>
        GetRelationController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    /// <summary>
    /// The returned manager's controller properties have the same types as the four methods above
    /// for the same TPair.
    /// </summary>
    IDatabaseCompareManager<TPair> Get<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;
}
