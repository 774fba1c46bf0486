/*
 * Adapts an import pair of Oracle relations for display and editing. Each name is read from the
 * source, or from the target when there is no source. Schema and table name come from the child
 * object, and the referenced table comes from the parent. The nav-to-child flag is read from and
 * written to the pair's solution target.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import
{
    internal sealed class OracleDataObjectRelationImportPairViewModel :
        OracleImportPairViewModel<OracleDataObjectRelation>,
        IDataObjectRelationImportPairViewModel
    {
        public OracleDataObjectRelationImportPairViewModel(
            ImportPairViewModel parent, IImportPair pair)
            : base(parent, pair)
        {
        }

        protected override string GetImage(OracleDataObjectRelation obj) => "relation";

        /// <summary>
        /// This cast throws InvalidCastException unless the pair's solution target is a
        /// SolutionTargetRelation, and both the getter and the setter of the flag below go through
        /// it.
        /// </summary>
        private SolutionTargetRelation SolutionTarget =>
            (SolutionTargetRelation)this.Pair.SolutionTarget;

        public override string SourceName =>
            (Source ?? Target).Settings.IsSystemNamed
                ? Resources.SystemNamedName
                : (Source ?? Target).Settings.Name;

        /// <summary>
        /// The schema comes from the child, the same object TableName reads, not from the
        /// referenced parent.
        /// </summary>
        public override string Schema => (Source ?? Target).Child.Settings.Schema;

        public override string TableName => (Source ?? Target).Child.Settings.FullName;

        public override string ReferenceTableName => (Source ?? Target).Parent.Settings.FullName;

        public override bool SolutionTargetHasNavToChildProperty
        {
            get => this.SolutionTarget.HasNavToChildProperty;
            set => this.SolutionTarget.HasNavToChildProperty = value;
        }

        protected override string GetImageResName(OracleDataObjectRelation obj) => "Relation";
    }
}
