using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;
using SolveLix.Data;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;
using System.Linq;

#nullable disable
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.ActionServices.Methods
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class WebServerDo : BaseTransformation<WebMethodExport<ActionImplementationDoMethodExport<ServerActionImplementation, ServerActionImplementationExport>>>
    {
        public override string TransformText()
        {
            var signature = ScriptObject.Data.Signature;
            var doCommand = ScriptObject.Data.Implementation.HasResultDataType && ScriptObject.Data.Implementation.ResultDataType.GetDataType() is ReportType
                ? "runReportAction"
                : "run";
            ActionParametersCollection parameters = ScriptObject.Data.Signature.Data.ActionParameters;
            List <ActionImplementationParameter> bodyItems = parameters.NonFileParameters.Where(p => p.SendAsContent).ToList();
            List<ActionImplementationParameter> queryItems = parameters.NonFileParameters.Where(p => !p.SendAsContent).ToList();
            if (bodyItems.Count == 1)
            {
                Write("\tconst model = ");
                Write(ToStringHelper.ToStringWithCulture(bodyItems[0].Name));
                Write(";\r\n");
            }
            else if (bodyItems.Count > 1)
            {
                Write("\t\tconst model = {\r\n\t\t\t");
                Write(ToStringHelper.ToStringWithCulture(string.Join(",\r\n ", bodyItems.Select(p => $"{p.Name}: {p.Name}"))));
                Write("\r\n\t\t};\r\n");
            }
            if (queryItems.Count > 0)
            {
                Write("\tconst path = `${this.serviceRoute}/");
                Write(ToStringHelper.ToStringWithCulture(signature.RouteName));
                Write("?");
                Write(ToStringHelper.ToStringWithCulture(string.Join("&", queryItems.Select(p => $"{p.Name}=${{encodeURIComponent({p.Name})}}"))));
                Write("`;\r\n");
            }

            else
            {
                Write("\tconst path = `${this.serviceRoute}/");
                Write(ToStringHelper.ToStringWithCulture(signature.RouteName));
                Write("`;\r\n");
            }
            Write("\treturn this.customActionRunner.");
            Write(ToStringHelper.ToStringWithCulture(doCommand));
            Write("(path");
            Write(ToStringHelper.ToStringWithCulture(bodyItems.Count > 0 ? ", model" : ""));
            Write(");\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
