namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.DomainModel
{
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	#line 1 "web/CreateDataObjectTemplate.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CreateDataObjectTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.DomainModel.BusinessEntityInitializationExport<SolveLix.CodeCruiser.Data.DataObjects.DataObject>>
	{
/// <summary>
/// Create the template output
/// </summary>
public override string TransformText()
{
            
            #line 6 "web/CreateDataObjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetImportCodeBehindStatement(ScriptObject)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nexport default class ");
            
            #line 8 "web/CreateDataObjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Data.Contracts.Export.WebClientNameHandler.Instance.ClassName(ScriptObject.Name)));
            
            #line default
            #line hidden
            this.Write(" extends ");
            
            #line 8 "web/CreateDataObjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.JsCodeBehindExportHelpers.GetCodeBehindClassName(ScriptObject)));
            
            #line default
            #line hidden
            this.Write(" {\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
}
	}
	#line default
}
