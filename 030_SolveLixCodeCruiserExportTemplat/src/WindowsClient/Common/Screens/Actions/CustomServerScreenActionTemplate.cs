namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions;

using System.Linq;
using System.CodeDom;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
public class CustomServerScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<CustomServerActionExport>>
{
    public override string TransformText()
    {
        #line 24 "CustomServerScreenActionTemplate.tt"
 ActionTemplatesExtensions.PrintInputsToLocalVariables(this, ScriptObject.Action.Inputs.Where(i => i.Usage.HasFlag(ActionParameterUsingType.Action) || i.Usage.HasFlag(ActionParameterUsingType.Message)), "    "); 
        #line default
        #line hidden
        if (ScriptObject.Action.HasConfirmation) {
        #line 27 "CustomServerScreenActionTemplate.tt"
 base.Write("\r\n    var confirmationMessage = "+   this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomService.PropertyName) );
        #line 28 "CustomServerScreenActionTemplate.tt"
 base.Write("."+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Data.Implementation.GetConfirmMessageMethodName()) );
        #line 28 "CustomServerScreenActionTemplate.tt"
 base.Write("("+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetParameters(ActionParameterUsingType.Message)) );
        #line 28 "CustomServerScreenActionTemplate.tt"
 base.Write(");\r\n    if (!MessageBoxService.ShowConfirmation(confirmationMessage, command.Title))" +
        "\r\n    {\r\n        return "  );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetClrReturnTypeName(TypesManager)) );
 base.Write(".DefaultCanceled;\r\n    }\r\n\r\n");
        #line 32 "CustomServerScreenActionTemplate.tt"
        }
        #line default
        #line hidden
        #line 33 "CustomServerScreenActionTemplate.tt"
 base.Write("    var waitMessage = "+   this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomService.PropertyName) );
        #line 34 "CustomServerScreenActionTemplate.tt"
 base.Write("."+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Data.Implementation.GetWaitMessageMethodName()) );
        #line 34 "CustomServerScreenActionTemplate.tt"
 base.Write("("+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetParameters(ActionParameterUsingType.Message)) );
        #line 34 "CustomServerScreenActionTemplate.tt"
 base.Write(");\r\n\r\n    return ServerActionRunService.Run(() => "+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomService.PropertyName) );
        #line 36 "CustomServerScreenActionTemplate.tt"
 base.Write("."+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomActionName) );
        #line 36 "CustomServerScreenActionTemplate.tt"
 base.Write("("+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetParameters(ActionParameterUsingType.Action)) );
        #line 36 "CustomServerScreenActionTemplate.tt"
 base.Write("), waitMessage, command.Title);\r\n}");
        #line default
        #line hidden
        return this.GenerationEnvironment.ToString();
    }
}
#line default
#line hidden
