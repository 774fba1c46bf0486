/*
 * Picks the Oracle view model for an import pair from the runtime type of its database object, and
 * throws when no Oracle type matches.
 */
using System;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import;

/// <summary>
/// Facilitator for the conversion of an import pair to a view model for an Oracle object.
/// </summary>
public sealed class OracleImportPairViewModelConverter : Contracts.Import.ImportPairViewModelConverter
{
    /// <inheritdoc />
    protected override Contracts.Import.ImportPairViewModel CreateViewModel(
        Contracts.Import.ImportPairViewModel parent,
        Compare.Contracts.IImportPair pair)
    {
        // The source object wins, and the target is used only when the source is null, so a
        // target-only pair is still typed by its target.
        var databaseObject = pair.Source ?? pair.Target;

        // The tests run in order and the first match decides.
        if (databaseObject is SolveLix.Database.Oracle.Objects.OracleField)
        {
            return new OracleFieldImportPairViewModel(parent, pair);
        }
        else if (databaseObject is SolveLix.Database.Oracle.Objects.OracleDataObject)
        {
            return new OracleDataObjectImportPairViewModel(parent, pair);
        }
        else if (databaseObject is SolveLix.Database.Oracle.Objects.OracleDataObjectRelation)
        {
            return new OracleDataObjectRelationImportPairViewModel(parent, pair);
        }
        else if (databaseObject is SolveLix.Database.Oracle.Objects.OracleDataObjectIndex)
        {
            return new OracleDataObjectIndexImportPairViewModel(parent, pair);
        }
        else
        {
            // Reached when both sides are null or the object is none of the four Oracle types.
            throw new ArgumentOutOfRangeException(nameof(pair));
        }
    }
}
