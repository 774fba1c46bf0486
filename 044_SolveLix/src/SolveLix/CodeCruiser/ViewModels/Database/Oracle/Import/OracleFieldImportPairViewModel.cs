/*
 * Adapts an import pair of Oracle columns for display and chooses the column's icons from its type
 * setting.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import
{
    internal sealed class OracleFieldImportPairViewModel :
        OracleImportPairViewModel<OracleField>
    {
        public OracleFieldImportPairViewModel(
            ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        /// <summary>
        /// Identity and computed columns get their own icons. Any other type value falls back to
        /// the plain column icon, so unlike the table and view lookup this switch never throws.
        /// </summary>
        protected override string GetImage(OracleField obj) =>
            obj.Settings.Type switch
            {
                OracleFieldType.Identity => "column-identity",
                OracleFieldType.Computed => "column-computed",
                _ => "column"
            };

        /// <summary>
        /// These resource names mirror the image names above, one for each case.
        /// </summary>
        protected override string GetImageResName(OracleField obj) =>
            obj.Settings.Type switch
            {
                OracleFieldType.Identity => "ColumnIdentity",
                OracleFieldType.Computed => "ColumnComputed",
                _ => "Column"
            };
    }
}
