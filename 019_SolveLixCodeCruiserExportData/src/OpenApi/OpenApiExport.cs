/*
 * Builds the module's OpenAPI document and hands it to the solution in two output forms. The
 * static Export creates a private instance and wires ModuleInteraction and the OpenAPI, OData and
 * framework model factories into a ModelFactory. The resulting document export is then wrapped in
 * a lazy export.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
    /// <summary>
    /// Exports the OpenAPI contract document.
    /// </summary>
    public sealed class OpenApiExport
    {
        private readonly IExportContext _exportContext;

        private OpenApiExport(IExportContext exportContext)
        {
            _exportContext = exportContext;
        }

        /// <summary>
        /// Each call builds a fresh instance and factory graph, so nothing carries over between
        /// exports.
        /// </summary>
        public static void Export(IExportContext context)
        {
            var exporter = new OpenApiExport(context);
            exporter.Export();
        }

        private void Export()
        {
            var moduleInteraction = new ModuleInteraction(_exportContext);
            var openApiModelFactory = new OpenApiModelFactory();
            // The OData and framework factories build on the same OpenApiModelFactory instance
            // that ModelFactory receives.
            var oDataModelFactory = new ODataModelFactory(openApiModelFactory);
            var frameworkModelFactory = new FrameworkModelFactory(openApiModelFactory);
            var modelFactory = new ModelFactory(
                moduleInteraction,
                openApiModelFactory,
                oDataModelFactory,
                frameworkModelFactory);
            var openApiDocumentExport = new OpenApiDocumentExport(moduleInteraction, modelFactory);
            var lazyExport = new OpenApiDocumentLazyExport(openApiDocumentExport);

            // One logical document is shared by the JSON and YAML outputs.
            _exportContext.Solution.ApplyData(
                new OpenApiJsonExportData(lazyExport, moduleInteraction),
                "..\\OpenAPI");
            // Same lazy wrapper, same ModuleInteraction and same relative target folder as the
            // JSON data applied just before.
            _exportContext.Solution.ApplyData(
                new OpenApiYamlExportData(lazyExport, moduleInteraction),
                "..\\OpenAPI");
        }
    }
}
