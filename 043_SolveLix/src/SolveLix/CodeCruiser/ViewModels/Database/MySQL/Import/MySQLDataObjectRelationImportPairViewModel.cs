/*
 * Presents a MySQL relation import pair, reading names from whichever side exists: the schema and
 * table name come from the Child object and the referenced table from the Parent. The navigation
 * flag is not stored here but passed straight through to the pair's solution target.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    internal sealed class MySQLDataObjectRelationImportPairViewModel : MySQLImportPairViewModel<MySQLDataObjectRelation>,IDataObjectRelationImportPairViewModel
    {
        public MySQLDataObjectRelationImportPairViewModel(
            ImportPairViewModel parent, IImportPair pair) : base(parent,pair)
        {
        }

        protected override string GetImage(MySQLDataObjectRelation obj) => "relation";

        /// <summary>
        /// The cast throws InvalidCastException if the pair's solution target is not a
        /// SolutionTargetRelation.
        /// </summary>
        private SolutionTargetRelation SolutionTarget => (SolutionTargetRelation)Pair.SolutionTarget;
        

        public override string SourceName => (Source ?? Target).Settings.IsSystemNamed
            ? Resources.SystemNamedName
            : (Source ?? Target).Settings.Name;
        public override string Schema => (Source ?? Target).Child.Settings.Schema;

        public override string TableName => (Source ?? Target).Child.Settings.FullName;
        public override string ReferenceTableName => (Source ?? Target).Parent.Settings.FullName;

        /// <summary>
        /// Setting this changes the pair's solution target itself rather than a value held in this
        /// view model.
        /// </summary>
        public override bool SolutionTargetHasNavToChildProperty
        {
            get => SolutionTarget.HasNavToChildProperty;
            set => SolutionTarget.HasNavToChildProperty = value;
        }

        protected override string GetImageResName(MySQLDataObjectRelation obj) => nameof(Resources.Relation);
    }
}
