/*
 * Writes an OpenAPI document to a text writer as OpenAPI 3 JSON, supplying the format-specific
 * serialization step of the base export class.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using Microsoft.OpenApi.Interfaces;
using Microsoft.OpenApi.Writers;
using System.IO;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	[OpenApiJsonDocumentExportImportFormat]
	internal sealed class OpenApiJsonExportData : OpenApiExportData
	{
		public OpenApiJsonExportData(IOpenApiDocumentExport documentExport, IModuleInteraction moduleInteraction) : base(documentExport, moduleInteraction)
		{
		}

		protected override void Serialize(IOpenApiSerializable document, TextWriter textWriter)
		{
			// Nothing here flushes or disposes the writer, so the caller owns its lifetime.
			document.SerializeAsV3(new OpenApiJsonWriter(textWriter));
		}
	}
}
