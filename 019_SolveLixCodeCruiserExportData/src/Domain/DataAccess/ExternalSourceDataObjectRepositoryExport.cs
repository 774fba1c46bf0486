/*
 * Repository export for an external source data object, named through the repository base after
 * the object's code name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    [SimpleManagedCodeExportImportFormat]
    public class ExternalSourceDataObjectRepositoryExport : RepositoryExport<ExternalSourceDataObjectExport>, IDependencyInjectionObject
    {
        public ExternalSourceDataObjectRepositoryExport(ExternalSourceDataObjectExport data)
            : base(data)
        {
        }

        public string CodeName => Data.CodeName;

        /// <summary>
        /// Reports no used services.
        /// </summary>
        public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
        {
            yield break;
        }
    }
}
