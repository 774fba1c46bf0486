/*
 * Gives the index comparison of one data object a way to ask whether a source field and a target
 * field were paired during import. It answers by looking through that data object's import pair
 * children.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    public sealed class DatabaseDataObjectIndexImportContext : ImportPairDatabaseImportContext,
        IDatabaseDataObjectIndexCompareContext<ImportPair>
    {
        public DatabaseDataObjectIndexImportContext(
            IImportPair dataObject,
            IReadOnlyCollection<Mapped> target,
            bool editSystemObjects,
            IDatabaseConnectionSettings databaseConnectionSettings) 
            : base(target, editSystemObjects, databaseConnectionSettings)
        {
            DataObject = dataObject;
        }

        private IImportPair DataObject { get; }

        /// <summary>
        /// Returns true only when the first child whose Source equals source also has Target equal
        /// to target; otherwise it returns false.
        /// </summary>
        public bool IsFieldPaired(IDatabaseField source, IDatabaseField target)
        {
            // A data object without children has no field pairs, so no pair of fields can match.
            if (!DataObject.HasChildren)
            {
                return false;
            }

            // Only the first child with this source is considered, so a later duplicate with a
            // different target is ignored.
            var pair = DataObject.Children.FirstOrDefault(c => c.Source == source);
            return pair != null && pair.Target == target;
        }
    }
}
