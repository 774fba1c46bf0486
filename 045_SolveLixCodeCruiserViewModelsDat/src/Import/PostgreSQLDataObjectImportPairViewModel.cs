/*
 * Import-pair view model for PostgreSQL tables and views. It takes the schema from whichever side
 * of the pair exists. It maps the object's table-or-view type to resource and image names, using
 * nameof so the names stay tied to the generated members.
 */
using System;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    internal sealed class PostgreSQLDataObjectImportPairViewModel : PostgreSQLImportPairViewModel<PostgreSQLDataObject>
    {
        #region Construction

        public PostgreSQLDataObjectImportPairViewModel(ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Prefers the source object and falls back to the target when the source is null, so a
        /// pair found on only one side still reports a schema.
        /// </summary>
        public override string Schema => (Source ?? Target).Settings.Schema;

        #endregion

        #region Protected methods

        protected override string GetImageResName(PostgreSQLDataObject obj)
        {
            switch (obj.Settings.Type)
            {
                case PostgreSQLDataObjectType.Table:
                    return nameof(Resources.Table);
                case PostgreSQLDataObjectType.View:
                    return nameof(Resources.View);
                // Any type other than Table or View throws instead of returning a name.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Matches GetImageResName case by case but returns names from the Images set, so both
        /// switches need the same cases.
        /// </summary>
        protected override string GetImage(PostgreSQLDataObject obj)
        {
            switch (obj.Settings.Type)
            {
                case PostgreSQLDataObjectType.Table:
                    return nameof(Images.table);
                case PostgreSQLDataObjectType.View:
                    return nameof(Images.view);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
