/*
 * Import-pair view model for PostgreSQL indexes. An index flagged as the object key gets the
 * primary-key image and resource name, and any other index gets the index ones. A system-named
 * index is labelled with a fixed resource string instead of its own name.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    internal sealed class PostgreSQLDataObjectIndexImportPairViewModel : PostgreSQLImportPairViewModel<PostgreSQLDataObjectIndex>
    {
        #region Construction

        public PostgreSQLDataObjectIndexImportPairViewModel(ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        #endregion

        #region Protected methods

        protected override string GetImage(PostgreSQLDataObjectIndex obj) =>
            obj.IsObjectKey ? nameof(Images.primary_key) : nameof(Images.index);

        protected override string GetImageResName(PostgreSQLDataObjectIndex obj) =>
            obj.IsObjectKey ? nameof(Resources.PrimaryKey) : nameof(Resources.Index);

        public override string SourceName
        {
            get
            {
                // Falls back to the target when the source is null, so a pair present on one side
                // only still has a name.
                var obj = (Source ?? Target);

                return obj.Settings.IsSystemNamed ? Resources.SystemNamedName : obj.Settings.Name;
            }
        }

        #endregion
    }
}
