/*
 * Describes the repository export for one data entity and lists the services that repository
 * depends on. GetUsedServices takes the services of global contexts flagged for entity
 * repositories. It then always adds the API database context, and it adds the file link repository
 * when the entity has file links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    [SimpleManagedCodeExportImportFormat]
    public class DataObjectRepositoryExport : RepositoryExport<DataEntityExport>, IDependencyInjectionObject
    {
        /// <summary>
        /// Static and shared by every instance. It is added to every result of GetUsedServices,
        /// whatever the contexts hold.
        /// </summary>
        internal static readonly UsedService DbContext = new UsedService("{0}.WebAPI.Contracts", "IApiDbContext", "context", true);

        internal static readonly UsedService FileService = new UsedService("BusinessFramework.WebAPI.Contracts.Data", "IFileLinkRepository", "fileLinkRepository", false);

        public DataObjectRepositoryExport(DataEntityExport data) : base(data)
        {
        }

        public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
        {
            // A null context or null GlobalContexts leaves only the fixed services added below.
            var usageContextsContainer = context?.GlobalContexts;
            // Only non-null global contexts marked for entity repositories contribute services.
            var contexts = ((IEnumerable<IGlobalContext>)usageContextsContainer?.Contexts ?? Array.Empty<IGlobalContext>())
                .Where(x => x != null && x.CommonUsage.HasFlag(CommonUsageAreas.EntityRepository));
            IEnumerable<UsedService> q;
            if (usageContextsContainer != null)
            {
                // Null services are dropped, and Distinct keeps one entry when several contexts
                // map to the same service.
                q = contexts.Select(c => usageContextsContainer.GetGlobalContextService(c))
                    .Where(service => service != null)
                    .Distinct();
            }
            else
            {
                q = Array.Empty<UsedService>();
            }

            // Union also removes duplicates, so DbContext appears once even if a global context
            // already supplied an equal service.
            q = q.Union(DbContext.Yield(true));
            if (Data.HasFileLinks)
            {
                q = q.Union(FileService.Yield(true));
            }

            // The result is a deferred query, so the contexts are read again each time it is
            // enumerated.
            return q;
        }
    }
}
