/*
 * Writes an OpenAPI document as the text of an export. The module's name names the file. GetText
 * builds the document from the document export and hands it to the subclass's Serialize, together
 * with an in-memory writer.
 */
using System.Globalization;
using System.IO;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using Microsoft.OpenApi.Interfaces;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	/// <summary>
	/// OpenAPI document file named after the module; the subclass picks the format.
	/// </summary>
	internal abstract class OpenApiExportData : TextExportData
	{
		private readonly IOpenApiDocumentExport _documentExport;
		private readonly IModuleInteraction _moduleInteraction;

		protected OpenApiExportData(IOpenApiDocumentExport documentExport, IModuleInteraction moduleInteraction)
		{
			_documentExport = documentExport;
			_moduleInteraction = moduleInteraction;
		}

		/// <summary>
		/// The dependUponExportName argument is ignored; the name is always the module's.
		/// </summary>
		public override string GetExportName(string dependUponExportName) => _moduleInteraction.Name;

		protected override string GetText(ITransformationContext context, IPlatform platform)
		{
			// The invariant culture keeps any culture-sensitive formatting that goes through the
			// writer independent of the machine's locale.
			using (var writer = new StringWriter(CultureInfo.InvariantCulture))
			{
				// The document is built anew on each call.
				Serialize(_documentExport.Export(), writer);
				return writer.ToString();
			}
		}

		protected abstract void Serialize(IOpenApiSerializable document, TextWriter textWriter);
	}
}
