/*
 * Finds the export built for an entity, using a dictionary keyed by each export's Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    public sealed class SysObjectsContext : ISysObjectsContext
    {
        readonly Dictionary<IEntity, IEntityExport> _dict;

        public SysObjectsContext(IEnumerable<IEntityExport> objectExports)
        {
            if (objectExports == null)
            {
                throw new ArgumentNullException("objectExports");
            }
            // ToDictionary throws ArgumentException when two exports have the same entity, and it
            // throws when an export's Data is null.
            _dict = objectExports.ToDictionary(o => o.Data);
        }

        public ISysObjectExport Get(IEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            IEntityExport ret;
            // An entity that is not in the dictionary gives null rather than an exception. The
            // result is returned as ISysObjectExport.
            _dict.TryGetValue(entity, out ret);
            return ret;
        }
    }
}
