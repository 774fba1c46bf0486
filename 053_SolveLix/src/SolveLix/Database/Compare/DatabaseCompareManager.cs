using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare;

/// <summary>
/// Base of a platform's compare manager: the platform supplies its controllers and property keys.
/// </summary>
public abstract class DatabaseCompareManager<TPropertyKey> : IDatabaseCompareManager
{
    public abstract DatabasePlatform Platform { get; }

    public abstract IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>> GetDataObjectController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    public abstract IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> GetDatabaseFieldController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    public abstract IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> GetDataObjectIndexController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    public abstract IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>> GetRelationController<TPair>()
        where TPair : ComparedObject<IDatabaseObject, TPair>;

    protected abstract ICommonObjectProperties<TPropertyKey> GetCommonProperties();

    /// <summary>
    /// Each call builds a new Manager, which asks the derived class again for the properties and
    /// all four controllers; keep the result to reuse them.
    /// </summary>
    public IDatabaseCompareManager<TPair> Get<TPair>() where TPair : ComparedObject<IDatabaseObject, TPair>
        => new Manager<TPair>(this);

    /// <summary>
    /// The manager fixed to one pair type; its controllers are created once.
    /// </summary>
    private sealed class Manager<TPair>(DatabaseCompareManager<TPropertyKey> owner) : IDatabaseCompareManager<TPropertyKey, TPair>
        where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        /// <summary>
        /// Read through the owner on every access rather than copied.
        /// </summary>
        public DatabasePlatform Platform => owner.Platform;

        /// <summary>
        /// These initializers run once, at construction, in declaration order. The common
        /// properties come first, then the data object, field, index and relation controllers.
        /// </summary>
        public ICommonObjectProperties<TPropertyKey> ObjectProperties { get; } = owner.GetCommonProperties();

        ICommonObjectProperties IDatabaseCompareManager<TPair>.ObjectProperties => ObjectProperties;

        public IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>> DataObjectController { get; }
            = owner.GetDataObjectController<TPair>();

        public IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> DatabaseFieldController { get; }
            = owner.GetDatabaseFieldController<TPair>();

        public IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> DataObjectIndexController { get; }
            = owner.GetDataObjectIndexController<TPair>();

        public IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>> RelationController { get; }
            = owner.GetRelationController<TPair>();
    }
}
