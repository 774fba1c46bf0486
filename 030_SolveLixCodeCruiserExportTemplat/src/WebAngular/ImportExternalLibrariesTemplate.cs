namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular
{
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.WebAngular;


	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	public class ImportExternalLibrariesTemplate : BaseTransformation<ImportExternalLibrariesExport>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
			// The text is fixed and ignores ScriptObject, so the generated file is the same for
			// every export.
			return "// Angular standalone build keeps dependencies in package.json.\r\n// This generated file remains as a compatibility placeholder.\r\n";
		}
	}
}
