#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Actions.Implementations;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ReportScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.Service.Concrete.ReportActionExport> {
        public override string TransformText()
        {
            this.Write("\r\n\t");
            
            #line 3 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write(" (declaration, contextState){\r\n");
            
            #line 5 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      foreach (var parameter in this.ScriptObject.Parameters.OrderBy(p => p.Name)) {
            
            #line default
            #line hidden
            this.Write("\t\r\n\t\tvar ");
            
            #line 6 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(parameter.Name));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 6 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
                               this.Write(this.ToStringHelper.ToStringWithCulture(parameter.GetValue(null)));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 7 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      }
            
            #line default
            #line hidden
            
            #line 9 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      if(base.ScriptObject.HasConfirmation) {
            
            #line default
            #line hidden
            this.Write("\t\tvar confirmationMessage = this.$translate.instant(\"");
            
            #line 10 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(base.ScriptObject.GetConfirmationMessageFormat(base.Context)));
            
            #line default
            #line hidden
            this.Write("\");\r\n");
            
            #line 11 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      if(base.ScriptObject.Data.Implementation.IsConfirmMessageHasPlaceHolders()){ 
            
            #line default
            #line hidden
            this.Write("\t\tconfirmationMessage = this.stringFormat.format(confirmationMessage, [");
            
            #line 12 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.CustomActionExport<SolveLix.CodeCruiser.Data.Actions.ReportAction>)base.ScriptObject).GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Message)));
            
            #line default
            #line hidden
            this.Write("])\r\n");
            
            #line 13 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      }
            
            #line default
            #line hidden
            this.Write("\t\treturn this.messageBoxService.showConfirmation(declaration.title, confirmationMessa" +
                    "ge).then(() => {\r\n\t\t\treturn this.");
            
            #line 14 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(base.ScriptObject.CustomService.VariableName)));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 14 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
                                              this.Write(this.ToStringHelper.ToStringWithCulture(base.ScriptObject.CustomActionName));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 14 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
                                                                                 this.Write(this.ToStringHelper.ToStringWithCulture(base.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Message)));
            
            #line default
            #line hidden
            this.Write(");\r\n\t\t});\r\n");
            
            #line 16 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      } else {
            
            #line default
            #line hidden
            this.Write("\t\treturn this.");
            
            #line 17 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(base.ScriptObject.CustomService.VariableName)));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 17 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
                                        this.Write(this.ToStringHelper.ToStringWithCulture(base.ScriptObject.CustomActionName));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 17 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
                                                                                 this.Write(this.ToStringHelper.ToStringWithCulture(base.ScriptObject.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Message)));
            
            #line default
            #line hidden
            this.Write(");\r\n");
            
            #line 18 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ReportScreenAction.tt"
      } 
            
            #line default
            #line hidden
            this.Write("\r\n\t\t\r\n\t}\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
