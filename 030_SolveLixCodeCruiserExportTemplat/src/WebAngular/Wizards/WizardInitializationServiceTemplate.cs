/*
 * Generates the wizard initialization service as a class that imports and extends its code-behind
 * class. Its constructor takes httpService plus the services used by the wizard's inputs, and
 * passes the same list to super. UsageHelper.GetDependenciesParams builds the extra parameters
 * from Inputs.GetUsedServices.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Wizards
{
    public class WizardInitializationServiceTemplate : BaseTransformation<WizardInitializationExport>
    {
        public override string TransformText()
        {
            // The parameter text is computed once and reused for both the constructor signature
            // and the super call, so the order stays identical in both.
            string customDeps = UsageHelper.GetDependenciesParams(ScriptObject.Inputs.GetUsedServices());
            
            this.Write(this.ToStringHelper.ToStringWithCulture(JsCodeBehindExportHelpers.GetImportCodeBehindStatement(this.ScriptObject)));
            this.Write("\r\n\r\nexport default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.ClassName(this.ScriptObject.Name)));
            this.Write(" extends ");
            this.Write(this.ToStringHelper.ToStringWithCulture(JsCodeBehindExportHelpers.GetCodeBehindClassName(this.ScriptObject)));
            this.Write(" {\r\n    constructor(\r\n        //--  custom dependencies\r\n        //-- /custom deps" +
                    "endencies\r\n        httpService");
            // The extra list gets a leading comma only when it is not blank. With no used
            // services, the output is constructor(httpService) and super(httpService); with
            // services, it becomes httpService followed by the list.
            this.Write(this.ToStringHelper.ToStringWithCulture(string.IsNullOrWhiteSpace(customDeps) ? "" : $", {customDeps}"));
            this.Write("){\r\n        \"ngInject\";\r\n        super(httpService");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.IsNullOrWhiteSpace(customDeps) ? "" : $", {customDeps}"));
            this.Write(");\r\n    }\r\n}\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }

    }
}
