namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions;

using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
public class EditWizardScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<EditWizardActionExport>>
{
    public override string TransformText()
    {
        #line 13 "EditWizardScreenActionTemplate.tt"
 base.Write("\r\n    var key = "+  this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions.WinClientExportExtensions.GetWinClientEntityKey( ScriptObject.Action, Context.TypesManager, null )) );
 base.Write(";\r\n    var result = EntityManagementService.Edit(DomainWizards."+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.CodeName) );
 base.Write(", key"+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.HasParameters ? $", {ScriptObject.DoMethodName}_SetParameters" : string.Empty) );
 base.Write(");\r\n    if (result.SaveToServerComplete)\r\n    {\r\n        "+  this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName) );
 base.Write(".UpdateActiveObject();\r\n    }\r\n    \r\n    return result;\r\n}\r\n");
        #line 19 "EditWizardScreenActionTemplate.tt"
 if (ScriptObject.Action.HasParameters) { 
        #line default
        #line hidden
        #line 20 "EditWizardScreenActionTemplate.tt"
 base.Write("  \r\nprotected virtual void "+  this.ToStringHelper.ToStringWithCulture(ScriptObject.DoMethodName) );
 base.Write("_SetParameters("+ this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.ParametersCodeName) );
 base.Write(" parameters)\r\n{\r\n");
        #line 21 "EditWizardScreenActionTemplate.tt"
    foreach (var parameter in ScriptObject.Action.Parameters)
    {
        if (parameter.InputValueType != InputValueType.DefaultValue)
        {

        #line default
        #line hidden
        #line 25 "EditWizardScreenActionTemplate.tt"
 base.Write("        parameters."+  this.ToStringHelper.ToStringWithCulture(parameter.Name) );
 base.Write(" = "+  this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions.WinClientExportExtensions.GetHandledValue(parameter)) );
 base.Write(";\r\n");
        #line 26 "EditWizardScreenActionTemplate.tt"
        }
    }
        #line default
        #line hidden
        #line 28 "EditWizardScreenActionTemplate.tt"
 base.Write("}\r\n");
        #line default
        #line hidden
        #line 29 "EditWizardScreenActionTemplate.tt"
 }
        #line default
        #line hidden
        return this.GenerationEnvironment.ToString();
    }
}
#line default
#line hidden
