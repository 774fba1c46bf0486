using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Controllers;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CheckControllerTemplate : BaseTransformation<CheckControllerExport>
    {
        public override string TransformText()
        {
            PrintUsings(new[]
            {
                "System.Reflection",
                "BusinessFramework.Contracts",
                "BusinessFramework.WebAPI.Common.Controllers",
                "BusinessFramework.WebAPI.Common.Request",
                "BusinessFramework.WebAPI.Contracts.Configuration",
                "BusinessFramework.WebAPI.Contracts.ServerStatus",
                "{0}.WebAPI.Contracts",
                "{0}.WebAPI.Contracts.DataObjects",
                "{0}.WebAPI.Contracts.Repositories"
            });

            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n\r\n" +
                  "/// <summary>\r\n" +
                  "///     Check connection and get version of server\r\n" +
                  "/// </summary>\r\n" +
                  "[ResolveDependency]\r\n" +
                  "[AllowAnonymous]\r\n" +
                  "[Route(\"api/[controller]\")]\r\n" +
                  "public class CheckController(\r\n" +
                  "    IRequestStorageInitializer _requestInitializer,\r\n" +
                  "    AppOptions _options,\r\n" +
                  "    ISecurityService _securityService,\r\n" +
                  "    ISysInfoRepository _sysInfoRepository,\r\n" +
                  "    IServerStatusService _serverStatusService) \r\n" +
                  "    : AbstractApiController<ISecurityService>(_requestInitializer, _securityService)\r\n" +
                  "{\r\n" +
                  "    /// <summary>\r\n" +
                  "    ///     Get server metadata\r\n" +
                  "    /// </summary>\r\n" +
                  "    /// <returns></returns>\r\n" +
                  "    [HttpGet]\r\n" +
                  "    public IActionResult Get([FromQuery(Name = \"id\")] string? domain)\r\n" +
                  "    {\r\n" +
                  "        if (!CheckDiagnosticsAccess.Allow(domain, _securityService.CurrentUser))\r\n" +
                  "        {\r\n" +
                  "            return Forbid();\r\n" +
                  "        }\r\n" +
                  "\r\n" +
                  "        object payload = domain switch\r\n" +
                  "        {\r\n" +
                  "            \"connections\" => _serverStatusService.Connections(),\r\n" +
                  "            \"scripts\" => GetScripts(),\r\n" +
                  "            \"filestorages\" => _serverStatusService.FileStorages(),\r\n" +
                  "            \"reports\" => _serverStatusService.Reports(),\r\n" +
                  "            _ => new ServerMetadata\r\n" +
                  "            {\r\n" +
                  "                Version = Assembly.GetExecutingAssembly().GetName().Version,\r\n" +
                  "                InstanceName = _options.InstanceName\r\n" +
                  "            }\r\n" +
                  "        };\r\n" +
                  "\r\n" +
                  "        return Ok(payload);\r\n" +
                  "    }\r\n" +
                  "\r\n" +
                  "    private object GetScripts()\r\n" +
                  "    {\r\n" +
                  "        var sysInfo = _sysInfoRepository.Set().First();\r\n" +
                  "        return _serverStatusService.Scripts(new Version(\"");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.SystemVersion));
            Write("\"), new DateTime(");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Initialization.Year));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Initialization.Month));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Initialization.Day));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Initialization.Hour));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Initialization.Minute));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Initialization.Second));
            Write("),\r\n" +
                  "            () => (new Version(sysInfo.SystemVersion), sysInfo.LastInitialization));\r\n" +
                  "    }\r\n" +
                  "}");
            return GenerationEnvironment.ToString();
        }
    }
}
