/*
 * Forwards each Export call to the wrapped OpenApiDocumentExport, so every call builds the
 * document anew.
 */
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal class OpenApiDocumentLazyExport : IOpenApiDocumentExport
{
    private readonly OpenApiDocumentExport _documentExportImpl;

    public OpenApiDocumentLazyExport(OpenApiDocumentExport documentExportImpl)
    {
        _documentExportImpl = documentExportImpl;
    }

    public OpenApiDocument Export()
    {
        return _documentExportImpl.Export();
    }
}
