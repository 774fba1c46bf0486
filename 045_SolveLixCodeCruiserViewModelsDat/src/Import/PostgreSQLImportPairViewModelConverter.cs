/*
 * Builds the PostgreSQL view model for an import pair from the runtime type of its database
 * object. Each known type maps to one view model class, and any other type is rejected.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    public sealed class PostgreSQLImportPairViewModelConverter : ImportPairViewModelConverter
    {
        /// <inheritdoc />
        protected override ImportPairViewModel CreateViewModel(ImportPairViewModel parent,
            SolveLix.CodeCruiser.Compare.Contracts.IImportPair pair)
        {
            // Falls back to Target when the pair has no Source, so a pair present on one side only
            // still resolves.
            IDatabaseObject databaseObject = pair.Source ?? pair.Target;

            // Type checks run in order, so an object matching more than one type gets the first
            // match.
            if (databaseObject is PostgreSQLField)
            {
                return new PostgreSQLFieldImportPairViewModel(parent, pair);
            }

            if (databaseObject is PostgreSQLDataObject)
            {
                return new PostgreSQLDataObjectImportPairViewModel(parent, pair);
            }

            if (databaseObject is PostgreSQLDataObjectRelation)
            {
                return new PostgreSQLDataObjectRelationImportPairViewModel(parent, pair);
            }

            if (databaseObject is PostgreSQLDataObjectIndex)
            {
                return new PostgreSQLDataObjectIndexImportPairViewModel(parent, pair);
            }

            // Thrown for an unknown object type, and also when both Source and Target are null,
            // because `is` is false for null.
            throw new ArgumentOutOfRangeException(nameof(pair));
        }
    }
}
