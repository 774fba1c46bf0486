using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Export.Data.Configuration;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server.Config;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
public class AzureConnectionsConfigTemplate : BaseTransformation<AzureConnectionsConfigExport>
{
    public override string TransformText()
    {
        Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<azureConnectionStrings>\r\n");
        foreach (IAzureConnection connection in ScriptObject.Connections)
        {
            Write("    <add name=\"");
            Write(ToStringHelper.ToStringWithCulture(connection.Name));
            Write("\" connectionString=\"");
            Write(ToStringHelper.ToStringWithCulture(connection.ConnectionString));
            Write("\" />\r\n");
        }
        Write("</azureConnectionStrings>");
        return GenerationEnvironment.ToString();
    }
}
