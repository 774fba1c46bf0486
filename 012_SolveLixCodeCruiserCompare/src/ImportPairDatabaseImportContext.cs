/*
 * Compare context that turns matched source and target database objects into ImportPair nodes,
 * attaching to each the solution item its target was mapped from, and decides which pairs the
 * comparison ignores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    public class ImportPairDatabaseImportContext : ICompareContext<IDatabaseObject, ImportPair>
    {
        private readonly IDatabaseConnectionSettings _databaseConnectionSettings;

        public ImportPairDatabaseImportContext(
            IReadOnlyCollection<Mapped> target,
            bool editSystemObjects,
            IDatabaseConnectionSettings databaseConnectionSettings)
        {
            _databaseConnectionSettings = databaseConnectionSettings;
            EditSystemObjects = editSystemObjects;
            Target = target;
        }

        public bool EditSystemObjects { get; }

        /// <summary>
        /// Settable, so the mapping list can be replaced after construction; CreatePair reads
        /// whatever list is current.
        /// </summary>
        public IReadOnlyCollection<Mapped> Target { get; set; }

        public ImportPair CreatePair(IDatabaseObject source, IDatabaseObject target)
        {
            // A source-only pair has no mapped target, so it gets a null solution link and skips
            // the lookup.
            if (target is null)
            {
                return new ImportPair(source, null, null);
            }

            var mapped = GetMappedTarget(target);
            return new ImportPair(source, target, mapped.SolutionObject);
        }

        /// <summary>
        /// Ignored only when the pair is system and system editing is off; non-system pairs are
        /// never ignored here.
        /// </summary>
        public bool IsObjectIgnored(ImportPair pair) => pair.IsSystem(_databaseConnectionSettings) && !EditSystemObjects;

        protected Mapped GetMappedTarget(IDatabaseObject target)
        {
            // Linear search where the first match wins; a target that has no entry in the mapping
            // list throws instead of yielding a pair without a link.
            var result = Target.FirstOrDefault(m => m.DatabaseObject == target);

            if (result is null)
            {
                throw new ArgumentOutOfRangeException(nameof(target), "Can't find mapped target");
            }

            return result;
        }
    }
}
