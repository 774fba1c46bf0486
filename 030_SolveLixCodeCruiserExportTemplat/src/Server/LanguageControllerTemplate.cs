using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Controllers;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class LanguageControllerTemplate : BaseTransformation<LanguageControllerExport>
{
    public override string TransformText()
    {
        PrintUsings("BusinessFramework.Contracts.Culture", "BusinessFramework.Contracts.GuiSettings.Json", "BusinessFramework.WebAPI.Common.Controllers", "BusinessFramework.WebAPI.Common.Request", "Microsoft.AspNetCore.Authorization", "Microsoft.AspNetCore.Mvc", "{0}.WebAPI.Contracts");
        Write("\r\nnamespace ");
        Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
        Write(";\r\n\r\n/// <summary>\r\n///     Get supported languages\r\n/// </summary>\r\n[AllowAnonymous]\r\n[Res" +
                "olveDependency]\r\n[Route(\"api/[controller]\")]\r\npublic sealed class ");
        Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
        Write("(\r\n    IRequestStorageInitializer _requestInitializer,\r\n    ISecurityService _securityService)\r\n" +
                "    : AbstractApiController<ISecurityService>(_requestInitializer, _securityService)\r\n{\r\n" +
                "    /// <summary>\r\n    ///  Get supported languages\r\n    /// </summary>\r\n    /// <returns></returns>\r\n" +
                "    [HttpGet]\r\n    public IActionResult Get()\r\n    {\r\n        Language[] result =\r\n        [\r\n");
        foreach (Language language in ScriptObject.Languages)
        {
            Write("            new() {Title = \"");
            Write(ToStringHelper.ToStringWithCulture(language.Title));
            Write("\", NativeDescription = \"");
            Write(ToStringHelper.ToStringWithCulture(language.NativeDescription));
            Write("\", Locale = \"");
            Write(ToStringHelper.ToStringWithCulture(language.Locale));
            Write("\"},\r\n");
        }
        Write("        ];\r\n\r\n        return Json(result, GuiSettingsJsonSettings.WriteSettings);\r\n    }\r\n}");
        return GenerationEnvironment.ToString();
    }
}
