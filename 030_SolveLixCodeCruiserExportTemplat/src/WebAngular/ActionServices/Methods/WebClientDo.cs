namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices.Methods
{
    using SolveLix.CodeCruiser.Data.Actions.Implementations;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
    using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;
    using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class WebClientDo : BaseTransformation<WebMethodExport<ActionImplementationDoMethodExport<ClientActionImplementation, ClientActionImplementationExport>>>
    {
        public override string TransformText()
        {
            Write("    alert(\"Method ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Data.Signature.Name));
            Write(" not implemented\"");
            Write(");\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
