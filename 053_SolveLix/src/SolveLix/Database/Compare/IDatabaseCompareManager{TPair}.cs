/*
 * Two interfaces for a comparison manager bound to one pair type. The single-parameter one exposes
 * object properties and four controllers. The two-parameter one adds only an ObjectProperties
 * typed by property key.
 */
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare;

public interface IDatabaseCompareManager<out TPropertyKey, TPair> :
    IDatabaseCompareManager<TPair>,
    IDatabaseItem
{
    /// <summary>
    /// Hides the untyped ObjectProperties of the base, so the typed form is seen only through this
    /// interface; TPropertyKey may be covariant because it appears only in output.
    /// </summary>
    new ICommonObjectProperties<TPropertyKey> ObjectProperties { get; }
}

public interface IDatabaseCompareManager<TPair>
    : IDatabaseItem
{
    ICommonObjectProperties ObjectProperties { get; }

    IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>>
        DataObjectController { get; }

    IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>>
        DatabaseFieldController { get; }

    IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>>
        DataObjectIndexController { get; }

    IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>>
        RelationController { get; }
}
