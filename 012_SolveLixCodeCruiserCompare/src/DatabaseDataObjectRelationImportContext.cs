/*
 * Answers relation comparison questions against a set of import pairs. It can check whether two
 * data objects are paired and whether two field collections line up pair by pair. It can also look
 * up a pair by its source or its target object. Both lookups skip pairs whose solution target
 * model is marked as system hidden.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.Common;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;

namespace SolveLix.CodeCruiser.Compare
{
    public class DatabaseDataObjectRelationImportContext : ImportPairDatabaseImportContext,
        IDatabaseDataObjectRelationCompareContext<ImportPair>
    {
        public DatabaseDataObjectRelationImportContext(
            IReadOnlyCollection<ImportPair> objects, 
            IReadOnlyCollection<Mapped> target, 
            bool editSystemObjects,
            IDatabaseConnectionSettings databaseConnectionSettings) 
            : base(target, editSystemObjects, databaseConnectionSettings)
        {
            Objects = objects;
        }

        public IReadOnlyCollection<ImportPair> Objects { get; }

        /// <summary>
        /// Paired means that the first pair with this source has exactly this target; a source with
        /// no pair gives false.
        /// </summary>
        public bool IsPaired(IDatabaseDataObject source, IDatabaseDataObject target)
        {
            var import = Objects.FirstOrDefault(o => o.Source == source);
            return import != null && import.Target == target;
        }

        public bool IsPaired(IFieldCollection source, IFieldCollection target)
        {
            // The owning data objects must be paired first; only then are the fields compared one
            // by one, in order.
            var import = Objects.FirstOrDefault(o => o.Source == source.Parent);
            if (import == null || import.Target != target.Parent)
            {
                return false;
            }
            // Example: source fields [A, B] and target fields [X, Y] with children A→X and B→Y
            // match, while children A→Y and B→X do not.
            return source.SequenceEqual(target, (s, t) =>
            {
                // This check sits inside the element comparison, so a parent pair without children
                // fails as soon as any element is compared.
                if (!import.HasChildren)
                {
                    return false;
                }
                var child = import.Children.FirstOrDefault(i => i.Source == s);
                return child != null && child.Target == t;
            });
        }

        public ImportPair? GetPairBySource(IDatabaseDataObject obj)
        {
            // "!= true" lets through pairs whose SolutionTarget or Model is null, and pairs whose
            // IsSystemHidden is false.
            return Objects.FirstOrDefault(o => o.Source == obj 
                                               && o.SolutionTarget?.Model?.IsSystemHidden != true);
        }

        public ImportPair? GetPairByTarget(IDatabaseDataObject obj)
        {
            // Uses the same hidden-model filter as GetPairBySource, but matches on Target; the
            // first qualifying pair wins.
            return Objects.FirstOrDefault(o => o.Target == obj 
                                               && o.SolutionTarget?.Model?.IsSystemHidden != true);
        }
    }
}
