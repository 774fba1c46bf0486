namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices.Methods
{
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
    using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class WebGetMessage : BaseTransformation<WebMethodExport<IActionImplementationGetMessageMethodExport>>
    {
        public override string TransformText()
        {
            Write("    return null;\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
