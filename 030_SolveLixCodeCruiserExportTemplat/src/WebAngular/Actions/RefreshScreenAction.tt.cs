#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\RefreshScreenAction.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class RefreshScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.RefreshActionExport> {
        public override string TransformText()
        {
            this.Write("    //Refresh\r\n\t");
            
            #line 3 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\RefreshScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write(" (declaration, contextState) {\r\n\t    return contextState.refresh([ ");
            
            #line 4 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\RefreshScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", base.ScriptObject.RefreshingBlocks.OrderBy(v => v).Select(s => "'" + s + "'"))));
            
            #line default
            #line hidden
            this.Write(" ]);\r\n\t}\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
