#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\OpenReportsScreenAction.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class OpenReportsScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.OpenReportsActionExport> {
        public override string TransformText()
        {
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
