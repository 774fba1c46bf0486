#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ViewWizardScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.ViewWizardActionExport> {
        public override string TransformText()
        {
            
            #line 3 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
 
    string entityKey;
    if(base.ScriptObject.Keys.Count == 1)
    {
        entityKey = "[" + base.ScriptObject.Keys.First().GetValue(null) + "]";
    }
    else
    {
        entityKey = "[{ " + string.Join(", ", base.ScriptObject.Keys.Select(c => c.Name + ": " + c.GetValue(null))) + " }]";
    }

            
            #line default
            #line hidden
            this.Write("     //View\r\n    ");
            
            #line 16 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write(" (declaration, contextState) {\r\n        const options = {\r\n            service: this.");
            
            #line 18 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(((SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.WizardActionExport)(base.ScriptObject)).WizardService.VariableName)));
            
            #line default
            #line hidden
            this.Write(",\r\n            commitOnClose: true,\r\n            onAfterOpen: () => {\r\n             " +
                    "   this.");
            
            #line 21 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnAfterOpen(contextState);\r\n            },\r\n            onBeforeOpen: () => {\r\n " +
                    "               this.");
            
            #line 23 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnBeforeOpen(contextState);\r\n            },\r\n            contextParameters: {\r\n");
            
            #line 25 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
  foreach(var parameterDeclaration in base.ScriptObject.Parameters.OrderBy(p => p.Name))
  {
            
            #line default
            #line hidden
            this.Write("                ");
            
            #line 27 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(parameterDeclaration.Name));
            
            #line default
            #line hidden
            this.Write(" : ");
            
            #line 27 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
                                                          this.Write(this.ToStringHelper.ToStringWithCulture(parameterDeclaration.GetValue(null)));
            
            #line default
            #line hidden
            this.Write(",\r\n");
            
            #line 28 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
  }
            
            #line default
            #line hidden
            this.Write("            },\r\n            entityKey: ");
            
            #line 30 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(entityKey));
            
            #line default
            #line hidden
            this.Write("\r\n        }\r\n       return this.");
            
            #line 32 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(((SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.WizardActionExport)(base.ScriptObject)).CommonWizardService.VariableName)));
            
            #line default
            #line hidden
            this.Write(".view(options);\r\n    }\r\n\r\n    ");
            
            #line 35 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnAfterOpen (contextState) {    \r\n        restoreDefaultCanExecute(contextState.act" +
                    "ions);\r\n    }\r\n\r\n    ");
            
            #line 39 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnBeforeOpen (contextState) {    \r\n        disableAll(contextState.actions);\r\n  " +
                    "  }\r\n\r\n    ");
            
            #line 43 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("CanExecute (contextState) {    \r\n");
            
            #line 44 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
 var dependencyBlocks = ((CodeCruiser.Export.Data.Actions.Service.Concrete.WizardActionExport)(base.ScriptObject)).DependsOnBlocks.OrderBy(v => v).ToList(); 
            
            #line default
            #line hidden
            this.Write("       return ");
            
            #line 46 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", dependencyBlocks.Select(b =>"contextState." + b + " && contextState." + b + ".activeItem"))));
            
            #line default
            #line hidden
            this.Write(";\r\n    }\r\n\r\n    get ");
            
            #line 49 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("CanExecuteDependsOn() {\r\n         return  [");
            
            #line 50 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\ViewWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", dependencyBlocks.Select(b => "'" + b + "'"))));
            
            #line default
            #line hidden
            this.Write("];\r\n    }\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
