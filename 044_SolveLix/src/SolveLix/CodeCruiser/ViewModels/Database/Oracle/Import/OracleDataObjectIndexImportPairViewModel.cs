/*
 * Adapts an import pair of Oracle indexes for display. It picks a primary-key or plain index icon
 * and shows placeholder text in place of system-generated names.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import
{
    internal sealed class OracleDataObjectIndexImportPairViewModel :
        OracleImportPairViewModel<OracleDataObjectIndex>
    {
        public OracleDataObjectIndexImportPairViewModel(
            ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        /// <summary>
        /// IsObjectKey selects the key icon, and every other index gets the generic index icon.
        /// </summary>
        protected override string GetImage(OracleDataObjectIndex obj) =>
            obj.IsObjectKey ? "primary_key" : "index";

        protected override string GetImageResName(OracleDataObjectIndex obj) =>
            obj.IsObjectKey ? "PrimaryKey" : "Index";

        /// <summary>
        /// A system-named index shows the shared placeholder from Resources instead of its
        /// generated name. The target is used when the pair has no source.
        /// </summary>
        public override string SourceName =>
            (Source ?? Target).Settings.IsSystemNamed
                ? Resources.SystemNamedName
                : (Source ?? Target).Settings.Name;
    }
}
