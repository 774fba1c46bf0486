namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Contexts
{
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	#line 1 "web/ClientGlobalContextCodeBehind.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ClientGlobalContextCodeBehind : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.Contexts.ClientGlobalContextExport>>
	{
/// <summary>
/// Create the template output
/// </summary>
public override string TransformText()
{
            
            #line 6 "web/ClientGlobalContextCodeBehind.tt"
            var context = ScriptObject.Data;
            
            #line default
            #line hidden
            this.Write("export default class ");
            
            #line 8 "web/ClientGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(context)));
            
            #line default
            #line hidden
            this.Write(" {\r\n");
            
            #line 9 "web/ClientGlobalContextCodeBehind.tt"
 foreach(var property in context.Data.Properties) { 
            
            #line default
            #line hidden
            this.Write("\r\n    /** \r\n    * ");
            
            #line 11 "web/ClientGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Description));
            
            #line default
            #line hidden
            this.Write("\r\n    */\r\n    get  ");
            
            #line 13 "web/ClientGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
            
            #line default
            #line hidden
            this.Write("() {\r\n        alert('Method not implemented');\r\n    }\r\n");
            
            #line 16 "web/ClientGlobalContextCodeBehind.tt"
 } 
            
            #line default
            #line hidden
            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
}
	}
	#line default
}
