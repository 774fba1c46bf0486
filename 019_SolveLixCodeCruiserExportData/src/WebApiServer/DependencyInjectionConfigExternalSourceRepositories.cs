/*
 * Builds one dependency-injection entry per external-source data object and exports them under
 * "DependencyInjectionConfig.ExternalSourceRepositories". The public constructor creates each
 * entry and then chains to the private constructor, which stores the entries.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.WebApiServer
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionConfigExternalSourceRepositories : NamedTextTransformExportData
    {
        public DependencyInjectionConfigExternalSourceRepositories(SolveLix.DatatypeSystem.Contracts.IDataTypeManager typeManager, IEnumerable<ExternalSourceDataObject> dataObjects)
            : this(dataObjects.Select(o => DependencyInjectionConfigInstance.GetExternalSourceRepository(typeManager, o)).ToArray())
        {
        }


        private DependencyInjectionConfigExternalSourceRepositories(IReadOnlyCollection<DependencyInjectionConfigInstance> repositories)
        : base("DependencyInjectionConfig.ExternalSourceRepositories")
        {
            Repositories = repositories;
        }

        public IReadOnlyCollection<DependencyInjectionConfigInstance> Repositories { get; }
    }
}
