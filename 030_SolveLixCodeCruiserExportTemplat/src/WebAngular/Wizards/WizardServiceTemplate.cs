/*
 * Generates the wizard service class, which imports and extends its code-behind class. Its
 * constructor injects odataService, httpService, the initialization service, the object factory
 * and, when validation is on, the validation service, then forwards them in that order to super.
 * The base constructor that receives them is generated by CodeBehindWizardServiceTemplate from an
 * identically built list.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Wizards
{
    public class WizardServiceTemplate : BaseTransformation<WizardServiceExport>
    {
        public override string TransformText()
        {
            // Any change to the order or content of this list requires the same change in
            // CodeBehindWizardServiceTemplate. Otherwise the base constructor would store services
            // under the wrong property names.
            var customDeps = $"odataService, httpService, {WebClientNameHandler.Instance.VariableName(this.ScriptObject.WizardInitializationServiceName)}, {WebClientNameHandler.Instance.VariableName(this.ScriptObject.ObjectFactoryName)}{(this.ScriptObject.HasValidation ? ", " + WebClientNameHandler.Instance.VariableName(this.ScriptObject.ValidationServiceName) : string.Empty)}";;

            this.Write(this.ToStringHelper.ToStringWithCulture(JsCodeBehindExportHelpers.GetImportCodeBehindStatement(this.ScriptObject)));
            this.Write("\r\n\r\nexport default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.ClassName(this.ScriptObject.Name)));
            this.Write(" extends ");
            this.Write(this.ToStringHelper.ToStringWithCulture(JsCodeBehindExportHelpers.GetCodeBehindClassName(this.ScriptObject)));
            this.Write(" {\r\n    constructor(\r\n        //--  custom dependencies\r\n        //-- /custom deps" +
                    "endencies\r\n        ");
            this.Write(this.ToStringHelper.ToStringWithCulture(customDeps));
            this.Write(") {\r\n        \"ngInject\";\r\n        super(");
            this.Write(this.ToStringHelper.ToStringWithCulture(customDeps));
            this.Write(");\r\n    }\r\n}\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
