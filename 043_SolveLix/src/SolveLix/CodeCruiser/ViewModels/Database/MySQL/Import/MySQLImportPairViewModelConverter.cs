/*
 * Picks the concrete MySQL import-pair view model for a compared pair from the runtime type of its
 * object. It uses the source object, or the target when the source is null.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.MySQL.Objects;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    public sealed class MySQLImportPairViewModelConverter : ImportPairViewModelConverter
    {
        protected override ImportPairViewModel CreateViewModel(ImportPairViewModel parent, IImportPair pair)
        {
            // A pair present on only one side still resolves. If both sides are null, no check
            // below matches and the throw fires.
            var obj = pair.Source ?? pair.Target;
            // Checks run in order, so the first matching type wins.
            if (obj is MySQLField)
                return new MySQLFieldImportPairViewModel(parent, pair);

            if (obj is MySQLDataObject)
                return new MySQLDataObjectImportPairViewModel(parent, pair);

            if (obj is MySQLDataObjectRelation)
                return new MySQLDataObjectRelationImportPairViewModel(parent, pair);

            if (obj is MySQLDataObjectIndex)
                return new MySQLDataObjectIndexImportPairViewModel(parent, pair);

            // Any object type not listed above is rejected, with the pair named as the offending
            // argument.
            throw new ArgumentOutOfRangeException(nameof(pair));
        }
    }
}
