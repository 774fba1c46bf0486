using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    /// <summary>
    /// A PostgreSQL data object relation pair.
    /// </summary>
    sealed class PostgreSQLDataObjectRelationImportPairViewModel
        : PostgreSQLImportPairViewModel<PostgreSQLDataObjectRelation>
        ,IDataObjectRelationImportPairViewModel
    {
        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        /// <param name="pair">The actual pair..</param>
        public PostgreSQLDataObjectRelationImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
        {
        }

        /// <summary>
        /// Returns the image name for the passed object,
        /// </summary>
        /// <param name="obj">The object to get it for.</param>
        /// <returns>The image.</returns>
        protected override string GetImage(PostgreSQLDataObjectRelation obj) => "relation";

        /// <summary>
        /// The cast throws if the pair's solution target is not a SolutionTargetRelation, and both
        /// accessors of SolutionTargetHasNavToChildProperty go through it.
        /// </summary>
        private SolutionTargetRelation SolutionTarget => (SolutionTargetRelation)Pair.SolutionTarget;

        /// <inheritdoc />
        public override string SourceName
        {
            get 
            {
                // Source is used when present and Target only when Source is null, so at least one
                // side must be set.
                var obj = Source ?? Target;
                // System-named relations show a shared placeholder instead of their own name.
                return obj.Settings.IsSystemNamed ? Resources.SystemNamedName : obj.Settings.Name;
            }
        }

        /// <inheritdoc />
        public override string Schema => (Source ?? Target).Child.Settings.Schema;

        /// <inheritdoc />
        public override string TableName => (Source ?? Target).Child.Settings.FullName;

        /// <inheritdoc />
        public override string ReferenceTableName => (Source ?? Target).Parent.Settings.FullName;

        /// <inheritdoc />
        public override bool SolutionTargetHasNavToChildProperty
        {
            get => SolutionTarget.HasNavToChildProperty;
            // The value is written straight onto the pair's solution target; this view model keeps
            // no copy.
            set => SolutionTarget.HasNavToChildProperty = value;
        }

        /// <inheritdoc />
        protected override string GetImageResName(PostgreSQLDataObjectRelation obj) => "Relation";
    }
}
