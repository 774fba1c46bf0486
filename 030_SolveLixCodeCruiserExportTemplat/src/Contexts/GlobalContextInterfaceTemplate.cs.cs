namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contexts
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class GlobalContextInterfaceTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Common.InterfaceExport<SolveLix.CodeCruiser.Export.Data.Contexts.IGlobalContextExport>>
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            base.PrintUsings();
            this.Write("\r\nnamespace ");
            
            #line 6 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write(";\r\n\r\n/// <summary>\r\n/// ");
            
            #line 9 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Data.Description));
            
            #line default
            #line hidden
            this.Write("\r\n/// </summary>\r\n[ResolveDependency]\r\npublic interface ");
            
            #line 12 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("\r\n{    \r\n");
            
            #line 14 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
foreach(var prop in ScriptObject.Data.Data.Properties) { 
            
            #line default
            #line hidden
            this.Write("\r\n    /// <summary>\r\n    /// ");
            
            #line 17 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.Description));
            
            #line default
            #line hidden
            this.Write("\r\n    /// </summary>\r\n");
            
            #line 19 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetTypeCodeName(prop)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 19 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prop.Name));
            
            #line default
            #line hidden
            this.Write("{ get; }\r\n");
            
            #line 20 "D:\Projects\CodeCruiser\Generation\SolveLix.CodeCruiser.Export.Templates\Transformation\Contexts\GlobalContextInterfaceTemplate.cs.tt"
}
            
            #line default
            #line hidden
            this.Write("}");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
