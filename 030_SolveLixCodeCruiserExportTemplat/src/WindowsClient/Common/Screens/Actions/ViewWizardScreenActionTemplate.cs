namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions
{
    using System;
    using System.Linq;
	using System.CodeDom.Compiler;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
	using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
	using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
	using SolveLix.CodeCruiser.Data.Contracts.Export;

	/// <summary>
	/// Class to produce the template output
	/// </summary>	
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
	public class ViewWizardScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<ViewWizardActionExport>> //-- DO NOT CHANGE BaseTransformation GENERIC TYPE !
    {
		/// <summary>
        /// Create the template output
        /// </summary>
		public override string TransformText()
		{
            #line 12 "ViewWizardScreenActionTemplate.cs"

            #line default
            #line hidden
            this.Write("\r\n    var key = ");
            
            #line 13 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetWinClientEntityKey(Context.TypesManager)));
            
            #line default
            #line hidden
            this.Write(";\r\n    \r\n    EntityManagementService.View(DomainWizards.");
            
            #line 15 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.CodeName));
            
            #line default
            #line hidden
            this.Write(", key");
            
            #line 15 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.HasParameters ?  $", {ScriptObject.DoMethodName}_SetParameters" : String.Empty));
            
            #line default
            #line hidden
            this.Write(");\r\n}\r\n");
            
            #line 17 "ViewWizardScreenActionTemplate.cs"
 if(ScriptObject.Action.HasParameters) { 
            
            #line default
            #line hidden
            this.Write("  \r\nprotected virtual void ");
            
            #line 18 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.DoMethodName));
            
            #line default
            #line hidden
            this.Write("_SetParameters(");
            
            #line 18 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Wizard.ParametersCodeName));
            
            #line default
            #line hidden
            this.Write(" parameters)\r\n{\r\n");
            
            #line 20 "ViewWizardScreenActionTemplate.cs"
 foreach(var p in ScriptObject.Action.Parameters) { 
            
            #line default
            #line hidden
            
            #line 21 "ViewWizardScreenActionTemplate.cs"
 if(p.InputValueType != InputValueType.Constant) { 
            
            #line default
            #line hidden
            this.Write("        parameters.");
            
            #line 22 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(p.Name));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 22 "ViewWizardScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(p.GetHandledValue()));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 23 "ViewWizardScreenActionTemplate.cs"
 } 
            
            #line default
            #line hidden
            
            #line 24 "ViewWizardScreenActionTemplate.cs"
 } 
            
            #line default
            #line hidden
            this.Write("}\r\n");
            
            #line 26 "ViewWizardScreenActionTemplate.cs"
 } 
            
            #line default
            #line hidden
            return this.GenerationEnvironment.ToString();
        }
    }
    #region helper class

    static class WinClientExportExtensions
    {
        public static String GetHandledValue(this InputDeclaration input, string prefix = null)
        {
            return prefix == null
            ? input.GetValue(null)
            : input.GetValue(prefix);

        }

        public static string GetWinClientEntityKey(this IActionWithEntityKey action, IExportDataTypeManager typesManager, string prefix = null)
        {
            if (!action.HasKey)
                return "NotDefinedEntityKey";
            return action.IsMultiKey
                ? "new " + action.GetEntityKeyManagedTypeName(typesManager) + "(" + String.Join(", ", action.Keys.Select(k => k.GetHandledValue(prefix))) + ")"
                : action.Keys.First().GetHandledValue(prefix);
        }
    }
    #endregion
}
