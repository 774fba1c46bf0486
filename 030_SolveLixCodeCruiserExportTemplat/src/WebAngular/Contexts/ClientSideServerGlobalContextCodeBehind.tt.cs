namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Contexts
{
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	#line 1 "web/ClientSideServerGlobalContextCodeBehind.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ClientSideServerGlobalContextCodeBehind : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.Contexts.ClientSideServerGlobalContextExport>>
	{
/// <summary>
/// Create the template output
/// </summary>
public override string TransformText()
{
            
            #line 6 "web/ClientSideServerGlobalContextCodeBehind.tt"
            var context = ScriptObject.Data;
            
            #line default
            #line hidden
            this.Write("/**\r\n* ");
            
            #line 8 "web/ClientSideServerGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(context.Data.Data.Description));
            
            #line default
            #line hidden
            this.Write("\r\n*/\r\nexport default class ");
            
            #line 9 "web/ClientSideServerGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(context)));
            
            #line default
            #line hidden
            this.Write(@" {
    constructor(
        //--  custom dependencies
        //-- /custom dependencies
        httpService) {
        this._data = {};

        httpService.post(""");
            
            #line 16 "web/ClientSideServerGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(context.Data.Data.RouteName));
            
            #line default
            #line hidden
            this.Write(@""").then(result => {
            this._data = result.data;
        });
    }

");
            
            #line 22 "web/ClientSideServerGlobalContextCodeBehind.tt"
 foreach(var property in context.Data.Data.Properties) { 
            
            #line default
            #line hidden
            this.Write("    get  ");
            
            #line 23 "web/ClientSideServerGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
            
            #line default
            #line hidden
            this.Write("() {\r\n        return this._data.");
            
            #line 24 "web/ClientSideServerGlobalContextCodeBehind.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
            
            #line default
            #line hidden
            this.Write(";\r\n    }\r\n");
            
            #line 26 "web/ClientSideServerGlobalContextCodeBehind.tt"
 } 
            
            #line default
            #line hidden
            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
}
	}
	#line default
}
