/*
 * Adapts an import pair of Oracle tables or views for display, supplying the schema and the icon
 * names that the shared Oracle import pair base asks for. Both icon lookups switch on the object's
 * type setting, so any type other than table or view throws ArgumentOutOfRangeException.
 */
using System;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import
{
    internal sealed class OracleDataObjectImportPairViewModel :
        OracleImportPairViewModel<OracleDataObject>
    {
        public OracleDataObjectImportPairViewModel(
            ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        /// <summary>
        /// Uses the target when the pair has no source, so a pair with only one side still shows a
        /// schema.
        /// </summary>
        public override string Schema => (this.Source ?? this.Target).Settings.Schema;

        protected override string GetImageResName(OracleDataObject obj) =>
            obj.Settings.Type switch
            {
                OracleDataObjectType.Table => "Table",
                OracleDataObjectType.View => "View",
                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// These lowercase names pair with the resource names above, so a new type value has to be
        /// added to both switches.
        /// </summary>
        protected override string GetImage(OracleDataObject obj) =>
            obj.Settings.Type switch
            {
                OracleDataObjectType.Table => "table",
                OracleDataObjectType.View => "view",
                _ => throw new ArgumentOutOfRangeException()
            };
    }
}
