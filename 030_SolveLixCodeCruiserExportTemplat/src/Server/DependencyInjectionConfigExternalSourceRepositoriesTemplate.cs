using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebApiServer;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class DependencyInjectionConfigExternalSourceRepositoriesTemplate : BaseTransformation<DependencyInjectionConfigExternalSourceRepositories>
{
    public override string TransformText()
    {
        var usings = new List<string>
        {
            "BusinessFramework.WebAPI.Common.Data",
            "BusinessFramework.WebAPI.Common.Data.External",
            "BusinessFramework.WebAPI.Contracts.Data.External",
            "Microsoft.Extensions.DependencyInjection",
            "{0}.WebAPI.DataAccess",
            "{0}.WebAPI.Contracts.Repositories",
            "{0}.WebAPI.Contracts.DataObjects"
        };
        if (ScriptObject.Repositories.Count != 0)
        {
            usings.Add( "{0}.WebAPI.DataAccess.Repositories");
        }
        PrintUsings(usings.ToArray());
        Write("\r\nnamespace ");
        Write(ToStringHelper.ToStringWithCulture(Context.NamespacePrefix));
        Write(".WebApiServer;\r\n\r\ninternal static partial class DependencyInjectionConfig\r\n{\r\n    public sta" +
                "tic void ConfigureExternalSourceRepositories(IServiceCollection services)\r\n    {\r\n");
        if (ScriptObject.Repositories.Count == 0)
        {
            Write("        services.AddSingleton<IExternalSourcesSelector, EmptyExternalSourcesSelector>(" +
                    ");\r\n");
        }
        else
        {
            Write("        services.AddScoped<IExternalSourcesSelector, ExternalSourcesSelector>();\r\n");
        }
        Write("    }\r\n}");
        return GenerationEnvironment.ToString();
    }
}
