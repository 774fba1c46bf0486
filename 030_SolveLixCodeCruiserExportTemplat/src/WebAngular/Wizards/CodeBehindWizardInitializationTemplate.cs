/*
 * Generates a JavaScript class that initialises a wizard. The constructor receives httpService
 * plus the services used by the wizard inputs and stores them on the instance. setDefaults assigns
 * wizard-default input values to the entity. When the wizard has parameters, a getParameters
 * method builds an object from the wizard-parameter inputs. ScriptObject.Data is cast to
 * WizardInitializationExport at each use.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Wizards
{
	using SolveLix.CodeCruiser.Data.Contracts.Link;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using System.Linq;
	using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
	using SolveLix.CodeCruiser.Export.Data.Common;
	using SolveLix.CodeCruiser.Export.Data.Actions.Service;


	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CodeBehindWizardInitializationTemplate : BaseTransformation<JsCodeBehindExport<WizardInitializationExport>>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
// The services referenced by the wizard inputs are turned into a comma-separated parameter list
// string.
var usedDependencies = UsageHelper.GetDependenciesParams(
		Data.Actions.Service.Inputs.InputDeclarationExtensions.GetUsedServices(((WizardInitializationExport)(ScriptObject.Data)).Inputs), 
		null,
		false);
// The leading ", " is added only when there are extra services, so both the signature and
// Object.assign read just httpService when none are used. For example, "a, b" gives httpService,
// a, b.
var additionalDependencies = string.IsNullOrWhiteSpace(usedDependencies) ? "" : ", " + usedDependencies;
			this.Write("export default class ");
			this.Write(this.ToStringHelper.ToStringWithCulture(JsCodeBehindExportHelpers.GetCodeBehindClassName(ScriptObject.Data)));
			this.Write(" {\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n\t\thttpService");
			this.Write(this.ToStringHelper.ToStringWithCulture(additionalDependencies));
			this.Write("){\r\n\t\tObject.assign(this, {httpService");
			this.Write(this.ToStringHelper.ToStringWithCulture(additionalDependencies));
			this.Write("});\r\n\t}\r\n\r\n\tsetDefaults(");
			// The parameters argument is added only under the same HasParameters test that emits
			// getParameters below.
			this.Write(this.ToStringHelper.ToStringWithCulture((((WizardInitializationExport)(ScriptObject.Data)).Wizard.HasParameters ? "parameters, " : "")));
			this.Write("entity){\r\n");
		// Default inputs are sorted by name for stable output, and each one becomes entity.Name =
		// value; using GetValue(null).
		foreach(var input in ((WizardInitializationExport)(ScriptObject.Data)).Inputs.Get(LinkType.WizardDefault).OrderBy(d=>d.Name))
		{


			this.Write("            entity.");
			this.Write(this.ToStringHelper.ToStringWithCulture(input.Name));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(input.GetValue(null)));
			this.Write(";\r\n");

		}

			this.Write("\t\t\r\n\t}\r\n\r\n");
if(((WizardInitializationExport)(ScriptObject.Data)).Wizard.HasParameters)
	{

			this.Write("\r\n    getParameters()\r\n    {\r\n        const result = {};\r\n");
		// Only inputs linked as wizard parameters become properties of the returned object, also
		// sorted by name.
		foreach(var input in ((WizardInitializationExport)(ScriptObject.Data)).Inputs.Get(LinkType.WizardParameter).OrderBy(i=>i.Name))
		{

			this.Write("        result.");
			this.Write(this.ToStringHelper.ToStringWithCulture(input.Name));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(input.GetValue(null)));
			this.Write(";\r\n");

		}

			this.Write("        return result;\r\n    }\r\n");

	}

			this.Write("\r\n}\r\n\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
