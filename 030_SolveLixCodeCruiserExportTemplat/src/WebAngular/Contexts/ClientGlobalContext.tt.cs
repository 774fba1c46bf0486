namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Contexts
{
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	#line 1 "web/ClientGlobalContext.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
	public class ClientGlobalContext : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Contexts.ClientGlobalContextExport>
	{
/// <summary>
/// Create the template output
/// </summary>
public override string TransformText()
{
            
            #line 6 "web/ClientGlobalContext.tt"
            this.Write("import ");
            
            #line default
            #line hidden
            
            #line 7 "web/ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(ScriptObject)));
            
            #line default
            #line hidden
            this.Write(" from \"./");
            
            #line 7 "web/ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture("codeBehind"));
            
            #line default
            #line hidden
            this.Write("/");
            
            #line 7 "web/ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindFileName(ScriptObject)));
            
            #line default
            #line hidden
            this.Write("\"\r\n/** \r\n* ");
            
            #line 8 "web/ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Description));
            
            #line default
            #line hidden
            this.Write("\r\n*/\r\nexport default class ");
            
            #line 9 "web/ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.ClassName(ScriptObject.Name)));
            
            #line default
            #line hidden
            this.Write(" extends ");
            
            #line 9 "web/ClientGlobalContext.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(ScriptObject)));
            
            #line default
            #line hidden
            this.Write("{\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n\t\t" +
                    "){\r\n\t\tsuper();\r\n\t}\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
}
	}
	#line default
}
