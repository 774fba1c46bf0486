/*
 * Generates the JavaScript module that imports every generated domain service, registers each one
 * on a new angular module, and then hands that module to registerCustomComponents. It loops over
 * ScriptObject.GeneratedServices twice, and both loops sort by ClassName, so import lines and
 * registrations come out in the same order.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular
{
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.Screens;
	using SolveLix.CodeCruiser.Export.Data.WebAngular.Screens;
	using SolveLix.Common;
	using System.Linq;


	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class DomainServicesModule : BaseTransformation<DomainServiceExport>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
			this.Write("import angular from \"angular\"\r\nimport registerCustomComponents from './registerCustomComponents'\r\n");
	
	// Each service becomes one import line, e.g. DomainName "Sales", ServiceName "OrderService"
	// and ClassName "OrderApi" give import OrderApi from "./Sales/OrderService".
	foreach(var kv in ScriptObject.GeneratedServices.OrderBy(s=>s.ClassName))
	{
		var domainName = kv.DomainName;
		var serviceName = kv.ServiceName;
		var className = kv.ClassName;

			this.Write("import ");
			this.Write(this.ToStringHelper.ToStringWithCulture(className));
			this.Write(" from \"./");
			this.Write(this.ToStringHelper.ToStringWithCulture(domainName));
			this.Write("/");
			this.Write(this.ToStringHelper.ToStringWithCulture(serviceName));
			this.Write("\"\r\n");
	}

			this.Write("\r\nconst app = angular.module(\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ModuleName));
			this.Write("\", [");
			// ModuleDependencies is written verbatim between the brackets, so it must already be
			// valid array-element text.
			this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.ModuleDependencies));
			this.Write("]);\r\n\r\n");
	
	foreach(var kv in ScriptObject.GeneratedServices.OrderBy(s=>s.ClassName))
	{
		var serviceName = kv.ServiceName;
		var className = kv.ClassName;

			this.Write("app.service(\"");
			// The service is registered under the camel-cased ServiceName and bound to the
			// ClassName identifier imported above.
			this.Write(this.ToStringHelper.ToStringWithCulture(NameNormalization.ToCamelCase(serviceName)));
			this.Write("\", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(className));
			this.Write(");\r\n");
	}

			// This call comes after every app.service line, so all services are already registered
			// when it runs.
			this.Write("registerCustomComponents(app);");
			return this.GenerationEnvironment.ToString();
		}
	}
}
