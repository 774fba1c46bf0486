namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.DomainModel
{
	using System;
	using System.Linq;

	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	#line 1 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CodeBehindCreateExternalSourceDataObjectTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.JsCodeBehindExport<SolveLix.CodeCruiser.Export.Data.WebAngular.DomainModel.BusinessEntityInitializationExport<SolveLix.CodeCruiser.Data.ExternalSourceDataObjects.ExternalSourceDataObject>>>
	{
/// <summary>
/// Create the template output
/// </summary>
public override string TransformText()
{
            
            #line 7 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
            this.Write("export default class ");
            
            #line default
            #line hidden
            
            #line 8 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(" {\r\n\tgetNew(){\r\n\t\tconst result = {};\r\n");
            
            #line 10 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
 foreach (var property in ScriptObject.Data.Data.PlainProperties.Where(property => !string.IsNullOrEmpty(property.CodeDefault))) { 
            
            #line default
            #line hidden
            this.Write("\t\t\tresult.");
            
            #line 11 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.CodeName));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 11 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(property.CodeDefault == "DateTime.Now" ? "new Date()" : property.CodeDefault));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 12 "web/CodeBehindCreateExternalSourceDataObjectTemplate.tt"
 } 
            
            #line default
            #line hidden
            this.Write("\t\treturn result;\r\n\t}\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
}
	}
	#line default
}
