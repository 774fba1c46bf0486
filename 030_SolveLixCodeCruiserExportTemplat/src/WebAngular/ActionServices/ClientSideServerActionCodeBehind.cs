namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
    using SolveLix.CodeCruiser.Export.Data.WebAngular.Actions;
    using SolveLix.CodeCruiser.Export.Templates;
    using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class ClientSideServerActionCodeBehind : BaseTransformation<JsCodeBehindExport<ServerActionImplementationServiceExport>>
    {
        public override string TransformText()
        {
            ServerActionImplementationServiceExport data = ScriptObject.Data;
            Write("export default class ");
            Write(ToStringHelper.ToStringWithCulture(data.GetCodeBehindClassName()));
            Write("{\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n\t\tcustomActionRunner) {\r\n\t\tthis." +
                    "customActionRunner = customActionRunner;\r\n\t\tthis.serviceRoute = \'");
            Write(ToStringHelper.ToStringWithCulture(data.RouteName));
            Write("\';\r\n\t}\r\n");
            PushIndent("        ");
            foreach (var m in data.GetMethods(Context.TypesManager, false))
            {
                this.PrintJavaScriptMethodSignature(m.Signature, Context.TypesManager, m.Signature.Name, null, "{", true);
                WriteLine(Context.Transform(m.ToWeb(), Platform));
            }
            PopIndent();
            Write("}\r\n\r\n\r\n");
            return GenerationEnvironment.ToString();
        }
    }
}
