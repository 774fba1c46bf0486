/*
 * One node of a source/target comparison tree of database objects, carrying an import flag and a
 * link to the solution item the pair maps to.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    public sealed class ImportPair : ComparedObject<IDatabaseObject, ImportPair>, IImportPair
    {
        public ImportPair(IDatabaseObject source, IDatabaseObject target, ITreeItemModel solutionTarget) : base(source, target)
        {
            SyncProperties = false;
            // The link is built from the source, or from the target when the source is null, so
            // one-sided pairs still get one.
            SolutionTarget = SolutionTarget.Create(source ?? target, solutionTarget);
        }
        
        public bool SyncProperties { get; set; }
        /// <summary>
        /// False when HasChildren is false; otherwise it recurses, so it is true if any descendant
        /// at any depth has SyncProperties set.
        /// </summary>
        public bool SyncChildren => HasChildren && Children.Any(c => c.SyncProperties || c.SyncChildren);

        /// <summary>
        /// A pair is system when either side is; a null side counts as not system, and a non-null
        /// side that does not implement ISystemObject makes the cast throw InvalidCastException.
        /// </summary>
        public bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings) =>
            ((ISystemObject) Source)?.IsSystem(databaseConnectionSettings) == true ||
            ((ISystemObject) Target)?.IsSystem(databaseConnectionSettings) == true;

        IReadOnlyCollection<IImportPair> IComparedObject<IDatabaseObject, IImportPair>.Children => base.Children;

        public SolutionTarget SolutionTarget { get; }
    }
}
