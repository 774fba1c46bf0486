namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions
{
    using System;
    using System.Linq;
	using System.CodeDom.Compiler;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
	using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.Screens;
	using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
	using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
	using SolveLix.CodeCruiser.Data.Contracts.Export;
	using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;

	/// <summary>
	/// Class to produce the template output
	/// </summary>	
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
	public class ReportScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<ReportActionExport>> //-- DO NOT CHANGE BaseTransformation GENERIC TYPE !
    {
		/// <summary>
        /// Create the template output
        /// </summary>
		public override string TransformText()
		{						
			#line 14 "ReportScreenActionTemplate.cs"
 this.PrintInputsToLocalVariables(ScriptObject.Action.Inputs.Where(i=> i.Usage.HasFlag(ActionParameterUsingType.Message) || i.Usage.HasFlag(ActionParameterUsingType.Action)), "    ");

            #line default
            #line hidden
            
            #line 15 "ReportScreenActionTemplate.cs"
 if(ScriptObject.Action.HasConfirmation) {
            
            #line default
            #line hidden
            this.Write("\r\n    var confirmationMessage = ");
            
            #line 16 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomService.PropertyName));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 16 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Data.Implementation.GetConfirmMessageMethodName()));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 16 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetParameters(ActionParameterUsingType.Message)));
            
            #line default
            #line hidden
            this.Write(");\r\n    if (!MessageBoxService.ShowConfirmation(confirmationMessage, command.Titl" +
                    "e))\r\n    {\r\n        return ");
            
            #line 18 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetClrReturnTypeName(this.TypesManager)));
            
            #line default
            #line hidden
            this.Write(".DefaultCanceled;\r\n    }\r\n\r\n");
            
            #line 20 "ReportScreenActionTemplate.cs"
 } 
            
            #line default
            #line hidden
            this.Write("    var waitMessage = ");
            
            #line 21 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomService.PropertyName));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 21 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.Data.Implementation.GetWaitMessageMethodName()));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 21 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetParameters(ActionParameterUsingType.Message)));
            
            #line default
            #line hidden
            this.Write(");\r\n\r\n    return ServerActionRunService.Run(() => ");
            
            #line 23 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomService.PropertyName));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 23 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.CustomActionName));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 23 "ReportScreenActionTemplate.cs"
 this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetParameters(ActionParameterUsingType.Action)));
            
            #line default
            #line hidden
            this.Write("), waitMessage, command.Title);\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
