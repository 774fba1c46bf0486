/*
 * Writes the package.json for the Cordova wrapper project. It uses Context.ApplicationName for
 * both name and displayName, a fixed version, an optional dependencies block and index.js as main.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular
{
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.WebAngular.PackageJson;


	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
	public class PackageJsonCordovaTemplate : BaseTransformation<PackageJsonCordovaExport>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
			this.Write("{\r\n  \"name\": \"");
			this.Write(this.ToStringHelper.ToStringWithCulture(Context.ApplicationName));
			this.Write("\",\r\n  \"displayName\": \"");
			this.Write(this.ToStringHelper.ToStringWithCulture(Context.ApplicationName));
			this.Write("\",\r\n  \"version\": \"1.0.0\",\r\n");
// When UseCdn is true, the dependencies key is left out entirely. Otherwise the GetPackages text
// is inserted unchanged between the braces, so it supplies its own entries and indentation.
if (!ScriptObject.UseCdn) { 
			this.Write("\"dependencies\": {\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetPackages()));
			this.Write("\r\n  },\r\n");
 } 
			this.Write("\"main\": \"index.js\"\r\n}\r\n\r\n\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
