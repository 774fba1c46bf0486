/*
 * Supplies a JavaScript template with the data for one domain service module. The export is named
 * by the service name. It also carries the module name, the module's dependency text, and the list
 * of generated services that the module brings together.
 */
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
        public List<(string DomainName, string ServiceName, string ClassName)> GeneratedServices { get; private set; }

        /// <summary>
        /// Each tuple gives a generated service's domain folder, file name and class name for the template.
        /// ModuleDependencies defaults to an empty string.
        /// </summary>
        public DomainServiceExport(
            List<(string DomainName, string ServiceName, string ClassName)> generatedServices,
            string serviceName,
            string moduleName,
            string moduleDependencies = "") : base(serviceName)
        {
            // The caller's list is stored by reference rather than copied, so items the caller
            // adds later will appear in the export.
            GeneratedServices = generatedServices;
            ModuleName = moduleName;
            ModuleDependencies = moduleDependencies;
        }

        public string ModuleName { get; }
        /// <summary>
        /// An empty string means no dependencies; the constructor fills it in when the argument is
        /// left out.
        /// </summary>
        public string ModuleDependencies { get; }
    }
}
