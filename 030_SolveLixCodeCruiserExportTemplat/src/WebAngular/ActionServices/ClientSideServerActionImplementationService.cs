namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.WebAngular.Actions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ClientSideServerActionImplementationService : BaseTransformation<ServerActionImplementationServiceExport>
    {
        public override string TransformText()
        {
            Write(ToStringHelper.ToStringWithCulture((ScriptObject).GetImportCodeBehindStatement()));
            Write("\r\n\r\nexport default class ");
            Write(ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.ClassName(ScriptObject.Name)));
            Write(" extends ");
            Write(ToStringHelper.ToStringWithCulture((ScriptObject).GetCodeBehindClassName()));
            Write("{\r\n    constructor(\r\n        //--  custom dependencies\r\n        //-- /custom dependenci" +
                    "es\r\n        customActionRunner) {\r\n        \"ngInject\";    \r\n        super(customAct" +
                    "ionRunner);\r\n    }\r\n}\r\n\r\n\r\n");
            return GenerationEnvironment.ToString();
        }
    }
}
