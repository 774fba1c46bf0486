#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions {
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class EditWizardScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.EditWizardActionExport> {
        public override string TransformText()
        {
            
            #line 3 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
 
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
            this.Write("\t//Edit\r\n\t");
            
            #line 16 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write(" (declaration, contextState) {\r\n        const options = {\r\n            service: this.");
            
            #line 18 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(((SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.WizardActionExport)(base.ScriptObject)).WizardService.VariableName)));
            
            #line default
            #line hidden
            this.Write(",\r\n\t\t\tcommitOnClose: true,\r\n\t\t\tonAfterOpen: () => {\r\n\t\t\t\tthis.");
            
            #line 21 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnAfterOpen(contextState);\r\n\t\t\t},\r\n\t\t\tonBeforeOpen: () => {\r\n\t\t\t\tthis.");
            
            #line 23 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnBeforeOpen(contextState);\r\n\t\t\t},\r\n\t\t\tcontextParameters: {\r\n");
            
            #line 25 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
  foreach(var parameterDeclaration in base.ScriptObject.Parameters.OrderBy(p => p.Name))
  {
            
            #line default
            #line hidden
            this.Write("\t\t\t\t");
            
            #line 27 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(parameterDeclaration.Name));
            
            #line default
            #line hidden
            this.Write(" : ");
            
            #line 27 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
                                    this.Write(this.ToStringHelper.ToStringWithCulture(parameterDeclaration.GetValue(null)));
            
            #line default
            #line hidden
            this.Write(",\r\n");
            
            #line 28 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
  }
            
            #line default
            #line hidden
            this.Write("\t\t\t},\r\n\t\t\tentityKey: ");
            
            #line 30 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(entityKey));
            
            #line default
            #line hidden
            this.Write("\r\n        }\r\n        return this.");
            
            #line 32 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.VariableName(((SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.WizardActionExport)(base.ScriptObject)).CommonWizardService.VariableName)));
            
            #line default
            #line hidden
            this.Write(".edit(options);\r\n\t}\r\n\t");
            
            #line 34 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnAfterOpen (contextState) {\t\r\n\t\trestoreDefaultCanExecute(contextState.actions);\r\n" +
                    "\t}\r\n\r\n\t");
            
            #line 38 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("OnBeforeOpen (contextState) {\t\r\n\t\tdisableAll(contextState.actions);\r\n\t}\r\n\r\n\t");
            
            #line 42 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("PostExecute (result, declaration, contextState) {\t\r\n\t\treturn contextState.refreshIte" +
                    "m(\"");
            
            #line 44 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).OwnerName));
            
            #line default
            #line hidden
            this.Write("\", result);\r\n\t}\r\n\r\n\t");
            
            #line 47 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("CanExecute (contextState) {\r\n");
            
            #line 48 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
 var dependencyBlocks = ((CodeCruiser.Export.Data.Actions.Service.Concrete.WizardActionExport)(base.ScriptObject)).DependsOnBlocks.OrderBy(v => v).ToList(); 
            
            #line default
            #line hidden
            this.Write("\t\r\n\t   return ");
            
            #line 50 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", dependencyBlocks.Select(b =>"contextState." + b + " && contextState." + b + ".activeItem"))));
            
            #line default
            #line hidden
            this.Write(";\r\n\t}\r\n\t\t\r\n\tget ");
            
            #line 52 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(((SolveLix.CodeCruiser.Export.Data.Actions.Service.ActionExport)(base.ScriptObject)).Name));
            
            #line default
            #line hidden
            this.Write("CanExecuteDependsOn() {\r\n\t\treturn [");
            
            #line 53 "D:\Dev\CodeCruiser_Legacy_Master\Visual Studio Projects\Export\Templates\Transformation\WebAngular\Actions\EditWizardScreenAction.tt"
      this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", dependencyBlocks.Select(b => "'" + b + "'"))));
            
            #line default
            #line hidden
            this.Write("];\r\n\t}");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
