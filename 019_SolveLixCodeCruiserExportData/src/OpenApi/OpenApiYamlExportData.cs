/*
 * Produces the YAML form of an OpenAPI export by overriding the base class's serialization step to
 * write the document as OpenAPI v3.
 */
using System.IO;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using Microsoft.OpenApi.Interfaces;
using Microsoft.OpenApi.Writers;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

[OpenApiYamlDocumentExportImportFormat]
internal sealed class OpenApiYamlExportData : OpenApiExportData
{
    public OpenApiYamlExportData(IOpenApiDocumentExport documentExport, IModuleInteraction moduleInteraction) : base(documentExport, moduleInteraction)
    {
    }

    protected override void Serialize(IOpenApiSerializable document, TextWriter textWriter)
    {
        // The YAML writer wraps the caller's text writer, so output goes straight into it in v3
        // schema format.
        document.SerializeAsV3(new OpenApiYamlWriter(textWriter));
    }
} // OpenApiYamlExportData
