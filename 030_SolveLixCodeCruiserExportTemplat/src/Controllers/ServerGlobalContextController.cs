#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 3 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ServerGlobalContextController : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Contexts.ServerGlobalContextControllerExport>
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            
            #line 5 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"

    PrintUsings("BusinessFramework.Contracts.Actions",
                "BusinessFramework.WebAPI.Common.Request",
                "BusinessFramework.WebAPI.Common.Controllers",
                "BusinessFramework.WebAPI.Contracts.Security",
                "{0}.Contracts",
                "{0}.WebAPI.Contracts",
                "{0}.WebAPI.Contracts.Contexts");

            
            #line default
            #line hidden
            
            #line 16 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
this.Write("\r\nnamespace ");
            
            #line default
            #line hidden
            
            #line 17 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)Context.Namespace));
            
            #line default
            #line hidden
            
            #line 17 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(";\r\n\r\n/// <summary>\r\n/// ");
            
            #line default
            #line hidden
            
            #line 20 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Data.Description));
            
            #line default
            #line hidden
            
            #line 20 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write("\r\n/// </summary>\r\n[ResolveDependency]\r\n[Route(\"api/");
            
            #line default
            #line hidden
            
            #line 22 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Route));
            
            #line default
            #line hidden
            
            #line 22 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write("\")]\r\npublic sealed class ");
            
            #line default
            #line hidden
            
            #line 23 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)Context.ClassName));
            
            #line default
            #line hidden
            
            #line 23 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write("(\r\n    IRequestStorageInitializer _requestInitializer,\r\n    ");
            
            #line default
            #line hidden
            
            #line 25 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Data.InterfaceCodeName));
            
            #line default
            #line hidden
            
            #line 25 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(" _context,\r\n    ISecurityService _securityService)\r\n    : AbstractApiController<" +
                    "ISecurityService>(_requestInitializer, _securityService)\r\n{\r\n    private ");
            
            #line default
            #line hidden
            
            #line 28 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Data.InterfaceCodeName));
            
            #line default
            #line hidden
            
            #line 28 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(" Context => _context;\r\n\r\n    /// <summary>\r\n    /// Get context value. Use post for" +
                    " sure that response will be generated always without caching\r\n    /// </summary>\r" +
                    "\n    [HttpPost]\r\n    public ");
            
            #line default
            #line hidden
            
            #line 32 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Data.DtoCodeName));
            
            #line default
            #line hidden
            
            #line 32 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(" Post()\r\n    {\r\n        var result = new ");
            
            #line default
            #line hidden
            
            #line 34 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Data.DtoCodeName));
            
            #line default
            #line hidden
            
            #line 34 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write("\r\n        {\r\n");
            
            #line default
            #line hidden
            
            #line 36 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
 foreach (var property in ScriptObject.Data.Properties) { 
            
            #line default
            #line hidden
            
            #line 37 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
this.Write("            ");
            
            #line default
            #line hidden
            
            #line 37 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)property.CodeName));
            
            #line default
            #line hidden
            
            #line 37 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(" = Context.");
            
            #line default
            #line hidden
            
            #line 37 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)property.CodeName));
            
            #line default
            #line hidden
            
            #line 37 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
            this.Write(",\r\n");
            
            #line default
            #line hidden
            
            #line 38 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 38 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
this.Write("        };\r\n\r\n        return result;\r\n    }\r\n}");
            
            #line default
            #line hidden
            
            #line 44 "..\Transformation\Templates\Transformation\Controllers\ServerGlobalContextController.tt"
return this.GenerationEnvironment.ToString();
        }
    }
}

#pragma warning restore 1591
