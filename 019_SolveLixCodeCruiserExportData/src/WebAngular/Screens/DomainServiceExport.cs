using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Screens
{
    [JavaScriptExportImportFormat]
    public class DomainServiceExport : NamedTextTransformExportData
    {
        public List<(string ServiceName, string ModuleName, string FilePath)> GeneratedServices { get; private set; }

        /// <summary>
        /// Each tuple gives a generated service's name, module and file path for the template.
        /// ModuleDependencies defaults to an empty string.
        /// </summary>
        public DomainServiceExport(
            List<(string ServiceName, string ModuleName, string FilePath)> generatedServices,
            string serviceName,
            string moduleName,
            string moduleDependencies = "") : base(serviceName)
        {
            GeneratedServices = generatedServices;
            ModuleName = moduleName;
            ModuleDependencies = moduleDependencies;
        }

        public string ModuleName { get; }
        public string ModuleDependencies { get; }
    }
}
