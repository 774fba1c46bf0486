/*
 * Writes the package.json for the Electron wrapper project. It matches the Cordova variant except
 * that it has no displayName: the name comes from Context.ApplicationName, and main points to
 * index.js.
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
	public class PackageJsonElectronTemplate : BaseTransformation<PackageJsonElectronExport>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
			this.Write("{\r\n  \"name\": \"");
			this.Write(this.ToStringHelper.ToStringWithCulture(Context.ApplicationName));
			this.Write("\",\r\n  \"version\": \"1.0.0\",\r\n");
// Dependencies are emitted only when UseCdn is false, and GetPackages output is pasted in as-is.
if (!ScriptObject.UseCdn) { 
			this.Write("\"dependencies\": {\r\n");
			this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetPackages()));
			this.Write("\r\n  },\r\n");
 } 
			this.Write("\"main\": \"index.js\"\r\n}\r\n\r\n\r\n\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
