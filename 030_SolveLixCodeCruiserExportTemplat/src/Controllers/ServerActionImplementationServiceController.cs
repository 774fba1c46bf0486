#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers
{
    using System.Linq;
    using SolveLix.Common;
    using SolveLix.CodeCruiser.Data.Contracts.Security;
    using SolveLix.CodeCruiser.Data.Contracts.Types;
    using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
    using SolveLix.CodeCruiser.Export.Data.Types;
    using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;

    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 3 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ServerActionImplementationServiceController : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server.ServerActionImplementationServiceControllerExport>
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            
            #line 5 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"

    PrintUsings("System.Net",
                "System.Net.Http",
                "System.Threading.Tasks",
                "BusinessFramework.Contracts.Actions",
                "BusinessFramework.WebAPI.Common.Request",
                "BusinessFramework.WebAPI.Common.Controllers",
                "BusinessFramework.WebAPI.Common.Files",
                "BusinessFramework.WebAPI.Contracts.Exceptions",
                "BusinessFramework.WebAPI.Contracts.Files",
                "BusinessFramework.WebAPI.Contracts.Files.Storage",
                "BusinessFramework.WebAPI.Contracts.Services",
				"{0}.WebAPI.Contracts",
                "{0}.WebAPI.Contracts.ActionServices",
				"{0}.WebAPI.Contracts.DataObjects");
    var typesManager = Context.TypesManager;

            
            #line default
            #line hidden
            
            #line 25 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("\r\nnamespace ");
            
            #line default
            #line hidden
            
            #line 26 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)Context.Namespace));
            
            #line default
            #line hidden
            
            #line 26 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(";\r\n\r\n");
            
            #line default
            #line hidden
            
            #line 30 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"

    this.PrintSummaryComment(ScriptObject.Service.Data.Description, "    ");
    
            
            #line default
            #line hidden
            
            #line 32 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("[ResolveDependency]\r\n[Route(\"api/");
            
            #line default
            #line hidden
            
            #line 33 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Route));
            
            #line default
            #line hidden
            
            #line 33 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("\")]\r\npublic sealed class ");
            
            #line default
            #line hidden
            
            #line 34 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)Context.ClassName));
            
            #line default
            #line hidden
            
            #line 34 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("(\r\n    IRequestStorageInitializer _requestInitializer,\r\n    IFileStorageSwitcher" +
                    " _fileStorageSwitcher,\r\n    IFileStorageSaveOptionsSwitcher _fileStorageSaveOptio" +
                    "nsSwitcher,\r\n    ISecurityService _securityService,\r\n    IWebApiActionService _" +
                    "webApiActionService,\r\n    ");
            
            #line default
            #line hidden
            
            #line 39 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Service.Data.InterfaceCodeName));
            
            #line default
            #line hidden
            
            #line 39 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" _service)\r\n    : AbstractApiController<ISecurityService>(_requestInitializer, _se" +
                    "curityService)\r\n{\r\n");
            
            #line default
            #line hidden
            
            #line 42 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 foreach (var method in ScriptObject.GetControllerMethods(typesManager)) { 
            
            #line default
            #line hidden
            
            #line 43 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
    var controllerMethod = method.ControllerMethod;
    var parameters = controllerMethod.Data.ActionParameters;
    this.PrintMethodComment(controllerMethod, "    ");

        
            
            #line default
            #line hidden
            
            #line 47 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("    [HttpPost(\"");
            
            #line default
            #line hidden
            
            #line 47 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)controllerMethod.RouteName));
            
            #line default
            #line hidden
            
            #line 47 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("\")]\r\n");
            
            #line default
            #line hidden
            
            #line 48 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
    this.PrintMethodSignature(controllerMethod, this.TypesManager, "public ", "    ", null, true);
    
            
            #line default
            #line hidden
            
            #line 49 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("    \t{\r\n        ");
            
            #line default
            #line hidden
            
            #line 50 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)Context.Security.ThrowInternalForbiddenException(controllerMethod.Data, SecurityPermission.Execute)));
            
            #line default
            #line hidden
            
            #line 50 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("\r\n        _webApiActionService.SetCurrentAction(DomainActions.Custom.");
            
            #line default
            #line hidden
            
            #line 51 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)ScriptObject.Service.Name));
            
            #line default
            #line hidden
            
            #line 51 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(".");
            
            #line default
            #line hidden
            
            #line 51 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)method.ServiceMethod.Export.CodeName));
            
            #line default
            #line hidden
            
            #line 51 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(");\r\n\r\n        try\r\n        {\r\n");
            
            #line default
            #line hidden
            
            #line 53 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if (parameters.HasFilesParameters || parameters.HasFileContent(typesManager)) { 

    var dataType = parameters.HasDataContent ?  "<" + (parameters.HasMultipleParameterContent ? 
        controllerMethod.Data.ContentClassCodeName :
        typesManager.GetTypeCodeName(parameters.NonFileParameters.Single())) + ">" : string.Empty;
    var contentName = parameters.HasDataContent ? (parameters.HasMultipleParameterContent ? "content":
        parameters.NonFileParameters.Single().CodeName) : string.Empty;

            
            #line default
            #line hidden
            
            #line 58 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("            try\r\n            {\r\n                _fileStorageSwitcher.OpenStorages();\r\n  " +
                    "              var contentProvider = new ");
            
            #line default
            #line hidden
            
            #line 61 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)(parameters.HasFileContent(typesManager) ? "FileHolder" : string.Empty)));
            
            #line default
            #line hidden
            
            #line 61 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("MultipartContentProvider");
            
            #line default
            #line hidden
            
            #line 61 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)dataType));
            
            #line default
            #line hidden
            
            #line 61 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("(");
            
            #line default
            #line hidden
            
            #line 61 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)(parameters.HasFileContent(typesManager) ? "FileStorageSwitcher, FileStorageSaveOptionsSwitcher" : string.Empty)));
            
            #line default
            #line hidden
            
            #line 61 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(");\r\n                await Request.Content.ReadAsMultipartAsync(contentProvider);\r\n" +
                    "\r\n");
            
            #line default
            #line hidden
            
            #line 63 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if(!string.IsNullOrEmpty(contentName)) { 
            
            #line default
            #line hidden
            
            #line 64 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                var ");
            
            #line default
            #line hidden
            
            #line 64 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)contentName));
            
            #line default
            #line hidden
            
            #line 64 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" = contentProvider.Content;\r\n");
            
            #line default
            #line hidden
            
            #line 65 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"

    }
    foreach (var parameter in parameters.FileParameters) {

            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                var ");
            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName));
            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" = contentProvider.GetFile");
            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)(parameter.GetDataType(typesManager.Manager).IsCollection ? "Array" : string.Empty)));
            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("(\"");
            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName));
            
            #line default
            #line hidden
            
            #line 68 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("\");\r\n");
            
            #line default
            #line hidden
            
            #line 69 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     }

            
            #line default
            #line hidden
            
            #line 70 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 

        
            
            #line default
            #line hidden
            
            #line 72 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if (parameters.HasMultipleParameterContent) {
        foreach (var parameter in parameters.NonFileParameters.Where(p => p.SendAsContent)) { 

            
            #line default
            #line hidden
            
            #line 74 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                var ");
            
            #line default
            #line hidden
            
            #line 74 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName));
            
            #line default
            #line hidden
            
            #line 74 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" = default(");
            
            #line default
            #line hidden
            
            #line 74 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)typesManager.GetTypeCodeName(parameter)));
            
            #line default
            #line hidden
            
            #line 74 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(");\r\n");
            
            #line default
            #line hidden
            
            #line 75 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 75 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                if (content != null)\r\n                {\r\n");
            
            #line default
            #line hidden
            
            #line 77 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     foreach (var parameter in parameters.NonFileParameters.Where(p => p.SendAsContent)) { 
            
            #line default
            #line hidden
            
            #line 77 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                    ");
            
            #line default
            #line hidden
            
            #line 77 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName));
            
            #line default
            #line hidden
            
            #line 77 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" = content.");
            
            #line default
            #line hidden
            
            #line 77 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 77 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(";\r\n");
            
            #line default
            #line hidden
            
            #line 78 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     } 
            
            #line default
            #line hidden
            
            #line 78 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                }\r\n");
            
            #line default
            #line hidden
            
            #line 79 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 

            
            #line default
            #line hidden
            
            #line 80 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                var result = _service.");
            
            #line default
            #line hidden
            
            #line 80 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)method.ServiceMethod.Signature.Name));
            
            #line default
            #line hidden
            
            #line 80 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("(");
            
            #line default
            #line hidden
            
            #line 80 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)method.ServiceMethod.Signature.GetParameters()));
            
            #line default
            #line hidden
            
            #line 80 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(");\r\n");
            
            #line default
            #line hidden
            
            #line 81 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if (parameters.HasFilesParameters || parameters.HasFileContent(typesManager)) { 
            
            #line default
            #line hidden
            
            #line 82 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("\r\n                _fileStorageSwitcher.CloseStorages(result.Type != ActionResultType.Su" +
                    "ccess);\r\n                return result;\r\n            }\r\n            catch (Ex" +
                    "ception)\r\n            {\r\n                _fileStorageSwitcher.CloseStorages(true" +
                    ");\r\n                throw;\r\n            }            \r\n");
            
            #line default
            #line hidden
            
            #line 90 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } else if (typesManager.GetTypeCodeName(method.ServiceMethod.Signature.ReturnDataType).Contains("<Report>")) { 
            
            #line default
            #line hidden
            
            #line 91 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("            return File(\r\n                result.Data.ReportStream,\r\n                \"a" +
                    "pplication/octet-stream\",\r\n                result.Data.FullFileName);\r\n");
            
            #line default
            #line hidden
            
            #line 95 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
} else { 
            
            #line default
            #line hidden
            
            #line 96 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("            return result;\r\n");
            
            #line default
            #line hidden
            
            #line 97 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 97 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("        }\r\n        catch (DomainException exc)\r\n        {\r\n");
            
            #line default
            #line hidden
            
            #line 100 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if(typesManager.GetTypeCodeName(controllerMethod.ReturnDataType).Equals("IActionResult")) { 
            
            #line default
            #line hidden
            
            #line 101 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("            return StatusCode(StatusCodes.Status500InternalServerError, exc.Mess" +
                    "age);\r\n");
            
            #line default
            #line hidden
            
            #line 102 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } else { 
            
            #line default
            #line hidden
            
            #line 103 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("            return HandleException");
            
            #line default
            #line hidden
            
            #line 103 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)typesManager.GetClrGenericArgsCodeName(method.ServiceMethod.Signature.ReturnDataType)));
            
            #line default
            #line hidden
            
            #line 103 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("(exc);\r\n");
            
            #line default
            #line hidden
            
            #line 104 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
} 
            
            #line default
            #line hidden
            
            #line 104 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("        }\r\n    }\r\n");
            
            #line default
            #line hidden
            
            #line 106 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if(parameters.HasMultipleParameterContent) {
            var hasFileContent = parameters.HasFileContent(typesManager);

    this.PrintSummaryComment($"Content for action '{controllerMethod.Data.Data.Name}'", "        ");

            
            #line default
            #line hidden
            
            #line 109 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("    public sealed class ");
            
            #line default
            #line hidden
            
            #line 109 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)controllerMethod.Data.ContentClassCodeName));
            
            #line default
            #line hidden
            
            #line 109 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)(hasFileContent ? ": IFileHolder" : string.Empty)));
            
            #line default
            #line hidden
            
            #line 109 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write("\r\n    {\r\n");
            
            #line default
            #line hidden
            
            #line 111 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
foreach (var parameter in parameters.NonFileParameters.Where(p => p.SendAsContent)) {

        this.PrintSummaryComment($"Content parameter '{parameter.Name}'", "            ");

            
            #line default
            #line hidden
            
            #line 114 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("        public ");
            
            #line default
            #line hidden
            
            #line 114 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)typesManager.GetTypeCodeName(parameter)));
            
            #line default
            #line hidden
            
            #line 114 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" ");
            
            #line default
            #line hidden
            
            #line 114 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 114 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" { get; set; }\r\n");
            
            #line default
            #line hidden
            
            #line 115 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     } 
            
            #line default
            #line hidden
            
            #line 115 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 if(hasFileContent) { 
            
            #line default
            #line hidden
            
            #line 116 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("\r\n        /// <inheritdoc />\r\n        public IEnumerable<UploadFileLink> Ge" +
                    "tUploadLinks()\r\n        {\r\n");
            
            #line default
            #line hidden
            
            #line 120 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"

            foreach (var parameter in parameters.NonFileParameters.Where(p => p.SendAsContent && typesManager.Manager.IsFileHolder(p))) {

            
            #line default
            #line hidden
            
            #line 122 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("           if (");
            
            #line default
            #line hidden
            
            #line 122 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 122 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" != null)\r\n           {\r\n");
            
            #line default
            #line hidden
            
            #line 124 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     if (parameter.GetDataType(typesManager.Manager).IsCollection) { 
            
            #line default
            #line hidden
            
            #line 125 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                foreach (var item in ");
            
            #line default
            #line hidden
            
            #line 125 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 125 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(")\r\n                {\r\n                    foreach (var link in item.GetUploadL" +
                    "inks())\r\n                    {\r\n                        yield return link" +
                    ";\r\n                    }\r\n                }\r\n");
            
            #line default
            #line hidden
            
            #line 131 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
          } else { 
            
            #line default
            #line hidden
            
            #line 132 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("               foreach (var link in ");
            
            #line default
            #line hidden
            
            #line 132 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 132 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(".GetUploadLinks())\r\n               {\r\n                    yield return lin" +
                    "k;\r\n               }\r\n");
            
            #line default
            #line hidden
            
            #line 136 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
          } 
            
            #line default
            #line hidden
            
            #line 136 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("           }\r\n");
            
            #line default
            #line hidden
            
            #line 137 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     } 
            
            #line default
            #line hidden
            
            #line 137 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("        }\r\n\r\n        /// <inheritdoc />\r\n        public IEnumerable<UploadFileLink> GetFi" +
                    "leLinks()\r\n        {\r\n");
            
            #line default
            #line hidden
            
            #line 142 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"

            foreach (var parameter in parameters.NonFileParameters.Where(p => p.SendAsContent && typesManager.Manager.IsFileHolder(p))) {
            
            
            #line default
            #line hidden
            
            #line 144 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("           if (");
            
            #line default
            #line hidden
            
            #line 144 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 144 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(" != null)\r\n           {\r\n");
            
            #line default
            #line hidden
            
            #line 146 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     if (parameter.GetDataType(typesManager.Manager).IsCollection) { 
            
            #line default
            #line hidden
            
            #line 147 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("                foreach (var item in ");
            
            #line default
            #line hidden
            
            #line 147 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 147 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(")\r\n                {\r\n                    foreach (var link in item.GetFil" +
                    "eLinks())\r\n                    {\r\n                        yield return link" +
                    ";\r\n                    }\r\n                }\r\n");
            
            #line default
            #line hidden
            
            #line 153 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
          } else { 
            
            #line default
            #line hidden
            
            #line 154 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("               foreach (var link in ");
            
            #line default
            #line hidden
            
            #line 154 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((object)parameter.CodeName.ToPascalCase()));
            
            #line default
            #line hidden
            
            #line 154 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
            this.Write(".GetFileLinks())\r\n               {\r\n                    yield return lin" +
                    "k;\r\n               }\r\n");
            
            #line default
            #line hidden
            
            #line 158 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
          } 
            
            #line default
            #line hidden
            
            #line 158 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("           }\r\n");
            
            #line default
            #line hidden
            
            #line 159 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
     } 
            
            #line default
            #line hidden
            
            #line 159 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("        }\r\n");
            
            #line default
            #line hidden
            
            #line 160 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 160 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("    }\r\n");
            
            #line default
            #line hidden
            
            #line 161 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 161 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 161 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
this.Write("}");
            
            #line default
            #line hidden
            
            #line 161 "..\Transformation\Templates\Transformation\Controllers\ServerActionImplementationServiceController.tt"
return this.GenerationEnvironment.ToString();
        }
    }
}

#pragma warning restore 1591
