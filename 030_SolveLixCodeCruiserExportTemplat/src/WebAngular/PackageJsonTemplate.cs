/*
 * Builds the root package.json line by line with a StringBuilder rather than Write. It combines
 * the dependencies from GetPackages, a fixed set of devDependencies and the npm scripts, and adds
 * extra entries when ExportElectron or ExportCordova is set. AppendLine ends lines with
 * Environment.NewLine, whereas the other templates write "\r\n" explicitly.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular
{
	using System.Text;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.WebAngular;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.WebAngular.PackageJson;

	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	public class PackageJsonTemplate : BaseTransformation<MainPackageJsonExport>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
            var sb = new StringBuilder();
            sb.AppendLine("{");
            // The application name is concatenated into the JSON string as-is.
            sb.AppendLine("  \"name\": \"" + Context.ApplicationName + "\",");
            sb.AppendLine("  \"private\": true,");
            sb.AppendLine("  \"version\": \"1.0.0\",");
            sb.AppendLine("  \"dependencies\": {");
            // The package text is placed between the braces followed by a newline. No comma is
            // added or removed here, so its last entry must not end with one for the JSON to stay
            // valid.
            sb.AppendLine(ScriptObject.GetPackages());
            sb.AppendLine("  },");
            sb.AppendLine("  \"devDependencies\": {");
            // shx is needed only by the wrapper copy scripts below, so it is added only when at
            // least one wrapper is exported. It ends with a comma because more devDependencies
            // always follow.
            if (ScriptObject.ExportElectron || ScriptObject.ExportCordova)
            {
                sb.AppendLine("    \"shx\": \"^0.3.4\",");
            }
            sb.AppendLine("    \"@angular/build\": \"^22.0.8\",");
            sb.AppendLine("    \"@angular/cli\": \"^22.0.8\",");
            sb.AppendLine("    \"@angular/compiler-cli\": \"^22.0.8\",");
            sb.AppendLine("    \"@types/node\": \"^22.15.0\",");
            sb.AppendLine("    \"autoprefixer\": \"^10.4.19\",");
            sb.AppendLine("    \"postcss\": \"^8.4.38\",");
            sb.AppendLine("    \"tailwindcss\": \"^3.4.3\",");
            // This is always the last devDependency, so it carries no trailing comma.
            sb.AppendLine("    \"typescript\": \"^6.0.3\"");
            sb.AppendLine("  },");
            sb.AppendLine("  \"scripts\": {");
            sb.AppendLine("    \"start\": \"ng serve --configuration development\",");
            sb.AppendLine("    \"build\": \"ng build --configuration production\",");
            sb.AppendLine("    \"build:dev\": \"ng build --configuration development\",");
            sb.AppendLine("    \"watch\": \"ng build --configuration development --watch\",");
            sb.AppendLine("    \"prod\": \"npm run build\",");
            sb.AppendLine("    \"dev\": \"npm run start\",");
            sb.AppendLine("    \"build:web\": \"ng build --configuration production\",");
            // electron:build copies dist/browser into the electron folder. npm runs a "pre" script
            // automatically before the script of the same name, so electron:win and electron:linux
            // always package a fresh build.
            if (ScriptObject.ExportElectron)
            {
                sb.AppendLine("    \"electron:build\": \"npm run build && npx shx mkdir -p electron && npx shx cp -r dist/browser/. electron\",");
                sb.AppendLine("    \"preelectron:win\": \"npm run electron:build\",");
                sb.AppendLine("    \"electron:win\": \"electron-packager electron --ignore=\\\"node_modules/(electron-packager|electron-prebuilt)\\\" --platform=win32 --overwrite\",");
                sb.AppendLine("    \"preelectron:linux\": \"npm run electron:build\",");
                sb.AppendLine("    \"electron:linux\": \"electron-packager electron --ignore=\\\"node_modules/(electron-packager|electron-prebuilt)\\\" --platform=linux --overwrite\",");
            }
            if (ScriptObject.ExportCordova)
            {
                sb.AppendLine("    \"cordova:build\": \"npm run build && npx shx mkdir -p cordova/www && npx shx cp -r dist/browser/. cordova/www\",");
                sb.AppendLine("    \"mobile:prepare\": \"npm run build:web && npx shx mkdir -p cordova/www && npx shx cp -r dist/browser/. cordova/www\",");
                sb.AppendLine("    \"mobile:platform:android\": \"cd cordova && cordova platform add android\",");
                sb.AppendLine("    \"mobile:build:android\": \"cd cordova && cordova build android\",");
                sb.AppendLine("    \"precordova:android\": \"npm run cordova:build\",");
                sb.AppendLine("    \"cordova:android\": \"npm run mobile:build:android\",");
                sb.AppendLine("    \"precordova:browser:run\": \"npm run cordova:build\",");
                sb.AppendLine("    \"cordova:browser:run\": \"cd cordova && cordova platform remove browser && cordova platform add browser && cordova run browser\",");
            }
            // debug is always written last and has no comma. Every conditional script above can
            // therefore end with a comma whichever flags are set.
            sb.AppendLine("    \"debug\": \"npm run build:dev\"");
            sb.AppendLine("  }");
            sb.AppendLine("}");
            return sb.ToString();
        }
	}
}
